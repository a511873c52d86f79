namespace Component.Contracts
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Runs work on the UI thread.
    /// </summary>
    public interface IUiThreadService
    {
        Task ExecuteOnUiThread(Action action);
    }
}
