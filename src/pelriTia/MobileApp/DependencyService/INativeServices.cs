using System;

namespace pelriTia.MobileApp.DependencyService
{
    /// <summary>
    /// Services of the Android platform project.
    /// </summary>
    public interface INativeServices
    {
        /// <summary>The native alert with a positive and a negative button; the callback gets true for the positive one.</summary>
        void ShowAlertWithTwoButtons(string title, string message, string positiveText, string negativeText, Action<bool> callback);
    }
}
