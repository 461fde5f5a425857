/*
 * Declares an interface with no members, used as the listener type.
 */
namespace GooglePlayGames.BasicApi
{
    public interface OnStateLoadedListener
    {
    }
}
