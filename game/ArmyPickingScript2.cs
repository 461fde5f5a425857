/*
 * Runs a level in which a jeep stops at a chain of glowing trigger points and must avoid two land
 * mines, coordinating almost everything through PlayerPrefs string flags checked every frame in
 * Update. Start resets the cameras, objects and flags. An intro typing sequence ends by Escape or
 * a GUI button, which sets "NullBoolean" and shows an ignition key button. Pressing the key
 * schedules EnableControls, which turns on "CanControls" and "EngineSound" and starts the
 * countdown. OnTriggerStay builds up time spent at each glow point, and Update advances the pickup
 * chain once a threshold is passed, while mine proximity schedules an explosion through Invoke.
 */
using UnityEngine;

public class ArmyPickingScript2 : MonoBehaviour
{

public GameObject GlowPoint1;
public GameObject GlowPoint2;
public GameObject GlowPoint3;
public GameObject GlowPoint4;
public GameObject ArmyMan1;
public GameObject ArmyMan2;
public GameObject ArmyMan5;
public GameObject ArmyMan6;

public GameObject ArmyMan3;
public GameObject ArmyMan4;

public CanControlScript CanControls;
/// <summary>
/// Seconds spent inside the triggers tagged Majic, Majic1, Majic2 and Majic3. Each later trigger
/// zeroes the previous counter, so the else-if chain in Update moves on to the next stage.
/// </summary>
private float time;
private float time1;
private float time2;
private float time3;


/// <summary>
/// Read once when the component is created, so every GUI rectangle is sized from these values.
/// </summary>
float SH = Screen.height;
float SW = Screen.width;
public GUISkin ArmyPickingSkin;
public GameObject MainCamera;
private bool EngineBool;
public AudioClip GlowPickSound;
public GameObject HeliAnimationCamera;
public GameObject ArmyJeepCamera;

public Helitranslate1 HeliTranslateScript;

public HeliWingsRotate Heliwingsrotate;
public GameObject ArmyJeep;
public GameObject ArmyManCamera;
public GameObject BusEndPoint;

public GameObject AlaramSound;


public GameObject Mine1;
private GameObject ExplosionClone;
private GameObject ExplosionClone1;
private bool ExplosionBool;
private bool ExplosionBool1;
private bool BombSoundBool;
private bool BombSoundBool1;

public GameObject HitPoint;
public GameObject HitPoint1;
private bool EnableMine;
private bool EnableMine1;


public GameObject ArmyManGlow2;
public GameObject ArmyManGlow3;
public GameObject ArmyManGlow4;

public CameraShake CameraShakeScript;

public AudioClip BombExplosionSound;

public GameObject AutoTyping;
private bool TypingBool;

public GameObject Ignition_Sound;

Vector2 pivotPoint;
float rotAngle;
public GameObject AnimationCamera;
bool KeyBool;

public GameObject ArmyJeepDestructionPrefab;
public GameObject ArmyJeepGameObject;
public GameObject ExplosionEndPoint;

private bool Danger_Bool;
private bool Danger_Bool1;
public Texture Danger_texture;

public GameObject Glow1;
public GameObject Glow2;
/// <summary>
/// Counts down only while "EngineSound" is "True". At or below 1 it sets GameOver.
/// </summary>
public float timer;
private float min;
private float sec;
public GameObject Apache1;
public GameObject Apache2;
public GameObject Apache3;

public GameObject SmokeEngine;
private GameObject SmokeClone;
public GameObject SmokePosition;

void Start(){
min=0;
sec=0;
MainCamera.SetActive(false);
AnimationCamera.SetActive(true);
AudioListener.volume=1f;
CanControlScript.GameOver=false;

Apache1.SetActive(false);
Apache2.SetActive(false);
Apache3.SetActive(false);
Glow1.SetActive(true);
Glow2.SetActive(true);

Ignition_Sound.SetActive(false);
// 170 seconds shows as 2 minutes and 50 seconds in the GUI.
timer=170f;
Danger_Bool=false;
Danger_Bool1=false;
Time.timeScale=1f;
KeyBool=false;
AutoTyping.SetActive(true);
TypingBool=true;
EngineBool=false;
EnableMine=false;
EnableMine1=false;
time2=0f;
// PlayerPrefs outlives the scene, so each flag is reset here to keep values from a previous run
// from carrying over.
PlayerPrefs.SetString("SoundBool","False");
time3=0f;
PlayerPrefs.SetString("HeliAnimtionOn","False");
CameraShakeScript.enabled=false;
ArmyManGlow2.SetActive(false);
ArmyManGlow3.SetActive(false);
ArmyManGlow4.SetActive(false);
ExplosionBool=false;
ExplosionBool1=false;
PlayerPrefs.SetString("LevelComplete","False");
PlayerPrefs.SetString("StartButton","False");
PlayerPrefs.SetString("EngineSound","False");
PlayerPrefs.SetString("NullBoolean","False");
ArmyManCamera.SetActive(false);
Heliwingsrotate.enabled=false;
HeliTranslateScript.enabled=false;
HeliAnimationCamera.SetActive(false);
PlayerPrefs.SetInt("Counter",0);
time=0f;
time1=0f;
PlayerPrefs.SetString("CanControls","False");
PlayerPrefs.SetString("MainCameraMove","False");
PlayerPrefs.SetString("EnableBomb","True");
PlayerPrefs.SetString("EnableBomb1","True");
GlowPoint1.SetActive(true);
GlowPoint2.SetActive(false);
GlowPoint3.SetActive(false);
GlowPoint4.SetActive(false);
ArmyMan1.SetActive(false);
ArmyMan2.SetActive(false);

ArmyMan5.SetActive(false);
ArmyMan6.SetActive(false);

ArmyMan3.SetActive(false);
ArmyMan4.SetActive(false);
}



void Update(){

if(timer<=1){
CanControlScript.GameOver=true;
}

if(PlayerPrefs.GetString("EngineSound")=="True"){
timer=timer-Time.deltaTime;
// Example: timer 125.4 gives sec = Floor(5.4) = 5 and min = Floor(2.09) = 2.
sec=Mathf.Floor(timer%60);
min=Mathf.Floor(timer/60);
}


// Hides both glows on one frame out of every 100, which makes them flicker briefly.
if(Time.frameCount%100==0){
Glow1.SetActive(false);
Glow2.SetActive(false);
}
else{
Glow1.SetActive(true);
Glow2.SetActive(true);
}


if(TypingBool==true)
{

// Escape skips the intro with the same effect as the skip button in OnGUI, and also switches from
// the animation camera to the main camera.
if(Input.GetKeyDown (KeyCode.Escape)){


MainCamera.SetActive(true);
AnimationCamera.SetActive(false);
EngineBool=true;
KeyBool=true;
TypingBool=false;
PlayerPrefs.SetString("NullBoolean","True");

}

}
if(TypingBool==true)
{
AutoTyping.SetActive(true);
}
else{
AutoTyping.SetActive(false);
}

// Reapplied every frame. Once EnableControls sets the flag back to "False", EngineBool drops and
// the key button disappears.
if(PlayerPrefs.GetString("NullBoolean")=="True")
{

TypingBool=false;
MainCamera.SetActive(true);
AnimationCamera.SetActive(false);
EngineBool=true;
}
else{ EngineBool=false;}


// Clearing the flag right away keeps the one-second Invoke from being scheduled again on later
// frames.
if(EnableMine==true){
Invoke("EnableExplosion",1f);
EnableMine=false;
}

if(PlayerPrefs.GetString("EnableBomb")=="True"){
// The mine triggers within 5 units, the explosion sound plays once within 10, and the warning
// shows within 70.
if(Vector3.Distance(ArmyJeep.transform.position,HitPoint.transform.position)<=5f){
EnableMine=true;
GetComponent<CanControlScript>().Breakfunction();
// Moves and rolls this object for a single frame only, because EnableBomb turns "False" on the
// next line.
transform.Translate(0,15*Time.deltaTime,0);
transform.Rotate(0,0,25*Time.deltaTime);
// Both mine blocks test "EnableBomb", so setting off either mine stops the proximity checks for
// both.
PlayerPrefs.SetString("EnableBomb","False");
}
if(Vector3.Distance(ArmyJeep.transform.position,HitPoint.transform.position)<=10f&&BombSoundBool==false){
audio.PlayOneShot(BombExplosionSound,2);
BombSoundBool=true;
}

if(Vector3.Distance(ArmyJeep.transform.position,HitPoint.transform.position)>=70f){
Danger_Bool=false;
}
// At exactly 70 units both tests pass, and this later one leaves the warning on.
if(Vector3.Distance(ArmyJeep.transform.position,HitPoint.transform.position)<=70f){
Danger_Bool=true;
}
}

// This block runs once when EnableExplosion sets ExplosionBool; DisableExplosionBool stops the
// shake one second later.
if(ExplosionBool==true){
ExplosionClone=Instantiate(Mine1,HitPoint.transform.position,Quaternion.identity) as GameObject;
// Widens the view for the blast. The pickup stages set it back to 70.
Camera.main.fieldOfView=80;
Destroy(ExplosionClone,1f);
Instantiate(ArmyJeepDestructionPrefab,ExplosionEndPoint.transform.position,Quaternion.identity);
ArmyJeepGameObject.SetActive(false);
// The blast removes 100 from the stored health.
PlayerPrefs.SetInt("PlayerHealth",PlayerPrefs.GetInt("PlayerHealth")-100);
Handheld.Vibrate();
CameraShakeScript.enabled=true;
Invoke("DisableExplosionBool",1f);
ExplosionBool=false;
}

// The second mine mirrors the first, using HitPoint1, its own flags and its own one-second Invoke.
// It shares the ExplosionClone field.
if(EnableMine1==true){
Invoke("EnableExplosion1",1f);
EnableMine1=false;
}

if(PlayerPrefs.GetString("EnableBomb")=="True"){
if(Vector3.Distance(ArmyJeep.transform.position,HitPoint1.transform.position)<=5f){
EnableMine1=true;
GetComponent<CanControlScript>().Breakfunction();
transform.Translate(0,15*Time.deltaTime,0);
transform.Rotate(0,0,25*Time.deltaTime);
PlayerPrefs.SetString("EnableBomb","False");
}

if(Vector3.Distance(ArmyJeep.transform.position,HitPoint1.transform.position)<=10f&&BombSoundBool1==false){
audio.PlayOneShot(BombExplosionSound,2);
BombSoundBool1=true;
}
if(Vector3.Distance(ArmyJeep.transform.position,HitPoint1.transform.position)>=70f){
Danger_Bool1=false;
}
if(Vector3.Distance(ArmyJeep.transform.position,HitPoint1.transform.position)<=70f){
Danger_Bool1=true;
}
}
if(ExplosionBool1==true){
ExplosionClone=Instantiate(Mine1,HitPoint1.transform.position,Quaternion.identity) as GameObject;
Camera.main.fieldOfView=80;
Destroy(ExplosionClone,1f);
Instantiate(ArmyJeepDestructionPrefab,ExplosionEndPoint.transform.position,Quaternion.identity);
ArmyJeepGameObject.SetActive(false);
PlayerPrefs.SetInt("PlayerHealth",PlayerPrefs.GetInt("PlayerHealth")-100);
Handheld.Vibrate();
CameraShakeScript.enabled=true;
Invoke("DisableExplosionBool1",1f);
ExplosionBool1=false;
}

// Enables or disables the control component each frame to match the flag.
if(PlayerPrefs.GetString("CanControls")=="True"){
CanControls.enabled=true;
}
else{
CanControls.enabled=false;
}

 
// Only the earliest stage whose counter has passed its threshold runs on a given frame. In stage
// one, the three walkers move to BusEndPoint. Within 10 units they are swapped for the next group
// and time is zeroed.
if(time>=3){
if(Vector3.Distance(ArmyMan1.transform.position,BusEndPoint.transform.position)<=10){
ArmyMan1.SetActive(false);
ArmyMan3.SetActive(false);
ArmyMan4.SetActive(false);

PlayerPrefs.SetString("StartButton","True");
ArmyMan2.SetActive(true);

ArmyMan5.SetActive(true);
ArmyMan6.SetActive(true);
time=0;
MainCamera.SetActive(true);
Camera.main.fieldOfView=70;
ArmyManCamera.SetActive(false);
}
else{
PlayerPrefs.SetString("StartButton","False");
ArmyMan1.SetActive(true);
ArmyMan3.SetActive(true);
ArmyMan4.SetActive(true);
// MoveTowards never overshoots. At 60 fps, 5 units per second moves about 0.083 units per frame.
ArmyMan1.transform.position=Vector3.MoveTowards(ArmyMan1.transform.position,BusEndPoint.transform.position,5*Time.deltaTime);
ArmyMan1.animation.Play("Walking");
ArmyMan1.transform.LookAt(BusEndPoint.transform);
ArmyMan1.SetActive(true);
ArmyMan3.transform.position=Vector3.MoveTowards(ArmyMan3.transform.position,BusEndPoint.transform.position,5*Time.deltaTime);
ArmyMan3.animation.Play("Walking");
ArmyMan3.transform.LookAt(BusEndPoint.transform);
ArmyMan3.SetActive(true);
ArmyMan4.transform.position=Vector3.MoveTowards(ArmyMan4.transform.position,BusEndPoint.transform.position,5*Time.deltaTime);
ArmyMan4.animation.Play("Walking");
ArmyMan4.transform.LookAt(BusEndPoint.transform);
ArmyMan4.SetActive(true);
MainCamera.SetActive(false);
ArmyManCamera.SetActive(true);
}
GlowPoint1.SetActive(false);
}
else if(time1>=3){
GlowPoint2.SetActive(false);
PlayerPrefs.SetString("StartButton","True");
ArmyMan2.SetActive(false);
ArmyManGlow2.SetActive(true);
Camera.main.fieldOfView=70;
}
else if(time2>=3){

PlayerPrefs.SetString("StartButton","True");
ArmyMan5.SetActive(false);
GlowPoint3.SetActive(false);
ArmyManGlow4.SetActive(true);
Camera.main.fieldOfView=70;
}

else if(time3>=5){

PlayerPrefs.SetString("StartButton","False");
ArmyMan6.SetActive(false);
PlayerPrefs.SetString("Level3Cleared","True");
Invoke("EnableLevelComplete",2f);
Camera.main.fieldOfView=70;
GlowPoint4.SetActive(false);
ArmyManGlow3.SetActive(true);
}
}



/// <summary>
/// Invoked two seconds after the final stage.
/// </summary>
void EnableLevelComplete(){

PlayerPrefs.SetString("LevelComplete","True");
}

/// <summary>
/// Invoked one second after mine contact. It lets the next Update run the blast block once.
/// </summary>
void EnableExplosion(){
ExplosionBool=true;
EnableMine=false;
}

/// <summary>
/// Invoked one second after the blast, and stops the camera shake.
/// </summary>
void DisableExplosionBool(){
ExplosionBool=false;
CameraShakeScript.enabled=false;
}

void EnableExplosion1(){
ExplosionBool1=true;
EnableMine1=false;
}

void DisableExplosionBool1(){
ExplosionBool1=false;
CameraShakeScript.enabled=false;
}


/// <summary>
/// Called on each physics step while overlapping, so each counter grows by roughly one second per
/// second spent inside. The pickup sound plays only when its counter is still zero, which means
/// only on the first step.
/// </summary>
void OnTriggerStay (Collider other){

if(other.gameObject.tag=="Majic"){
PlayerPrefs.SetInt("Counter",1);
PlayerPrefs.SetInt("Counter1",1);
if(time==0) audio.PlayOneShot(GlowPickSound);
GlowPoint2.SetActive(true);
Camera.main.fieldOfView=70;
GetComponent<CanControlScript>().Breakfunction();
time=Time.deltaTime+time;
}

else if(other.gameObject.tag=="Majic1"){
if(time1==0) audio.PlayOneShot(GlowPickSound);
// Zeroing time ends stage one in Update's else-if chain.
time=0;
GlowPoint3.SetActive(true);
PlayerPrefs.SetInt("Counter",2);
PlayerPrefs.SetInt("Counter1",7);
Camera.main.fieldOfView=70;
time1=Time.deltaTime+time1;
GetComponent<CanControlScript>().Breakfunction();
}

else if(other.gameObject.tag=="Majic2"){
if(time2==0) audio.PlayOneShot(GlowPickSound);

ArmyMan5.SetActive(false);
GlowPoint4.SetActive(true);
time2=Time.deltaTime+time2;
GetComponent<CanControlScript>().Breakfunction();

time1=0;
PlayerPrefs.SetInt("Counter",3);
PlayerPrefs.SetInt("Counter1",8);
}

else if(other.gameObject.tag=="Majic3"){
if(time3==0) audio.PlayOneShot(GlowPickSound);
ArmyMan6.SetActive(false);
GetComponent<CanControlScript>().Breakfunction();
// Zeroing time2 lets Update's chain reach the time3 branch.
time2=0; 
time3=Time.deltaTime+time3;

}

}


void OnGUI ()
{ 
// The timer and mine warning show only after ignition has finished and StartButton is "True".
if(PlayerPrefs.GetString("EngineSound")=="True"&&PlayerPrefs.GetString("StartButton")=="True"){
GUI.Label(new Rect(SW*0.395f,SH*0.058f,SW*0.1f,SH*0.1f),min.ToString(),ArmyPickingSkin.customStyles[28]);
GUI.Label(new Rect(SW*0.414f,SH*0.055f,SW*0.1f,SH*0.1f),":",ArmyPickingSkin.customStyles[28]);
GUI.Label(new Rect(SW*0.425f,SH*0.058f,SW*0.1f,SH*0.1f),sec.ToString(),ArmyPickingSkin.customStyles[28]);
if(Danger_Bool==true||Danger_Bool1==true){
GUI.Label(new Rect(SW*0.05f,SH*0.5f,SW*0.1f,SH*0.16f),"Avoid Land Mines",ArmyPickingSkin.customStyles[27]);
}
}
GUI.skin=ArmyPickingSkin;

// The GUI is rotated about this point by rotAngle. Each key press subtracts 90, so the key button
// appears turned.
pivotPoint=new Vector2(SW*0.15f,SH*0.7f);
GUIUtility.RotateAroundPivot(rotAngle,pivotPoint);
// Because of short-circuit evaluation, the button is drawn only while EngineBool is true. A press
// plays ignition, spawns smoke that is destroyed after 3 seconds, and schedules EnableControls one
// second later.
if(EngineBool==true&&GUI.Button (new Rect(SW*0.15f-25,SH*0.7f-25,SW*0.15f,SH*0.14f),"",ArmyPickingSkin.customStyles[20])&&KeyBool==true)
{
rotAngle-=90;
KeyBool=false;
Ignition_Sound.SetActive(true);
Invoke("EnableControls",1f);
PlayerPrefs.SetString("SoundBool","True");
SmokeClone=Instantiate(SmokeEngine,SmokePosition.transform.position,transform.rotation) as GameObject;
Destroy(SmokeClone,3f);

}


// The skip button does the same as Escape but leaves the camera switch to the NullBoolean block in
// Update.
if(TypingBool==true&&GUI.Button (new Rect(SW*0.05f,SH*0.8f,SW*0.18f,SH*0.12f),"",ArmyPickingSkin.customStyles[25]))
{

EngineBool=true;
KeyBool=true;
TypingBool=false;
PlayerPrefs.SetString("NullBoolean","True");

}
}
/// <summary>
/// Invoked one second after the key turns. It starts the countdown through "EngineSound", enables
/// controls, shows the three Apache objects, and clears "NullBoolean".
/// </summary>
void EnableControls(){
PlayerPrefs.SetString("StartButton","True");
PlayerPrefs.SetString("CanControls","True");
EngineBool=false;
Apache1.SetActive(true);
Apache2.SetActive(true);
Apache3.SetActive(true);
PlayerPrefs.SetString("NullBoolean","False");
PlayerPrefs.SetString("EngineSound","True");

}

}
