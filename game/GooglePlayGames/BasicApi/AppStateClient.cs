/*
 * Declares an interface that loads a numbered slot, or replaces it with given bytes, and reports
 * to a listener.
 */
namespace GooglePlayGames.BasicApi
{
    public interface AppStateClient
    {
        void LoadState(int slot, OnStateLoadedListener listener);

        void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
    }
}
