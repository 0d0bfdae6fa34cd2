// Stand-in for Rg.Plugins.Popup (not served on NuGet): only the members this app calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    /// <summary>Gives the one popup stack of the process.</summary>
    public class PopupNavigation
    {
        static readonly IPopupNavigation instance = new PopupStackNavigation();

        public static IPopupNavigation Instance => instance;
    }

    /// <summary>
    /// A plain stack of popups. Everything happens at once, on the caller's thread, and the
    /// returned tasks are already complete. A shown popup has Application.Current as Parent.
    /// </summary>
    sealed class PopupStackNavigation : IPopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public event EventHandler<PopupNavigationEventArgs> Pushed;

        public event EventHandler<PopupNavigationEventArgs> Popped;

        public IReadOnlyList<PopupPage> PopupStack => stack.ToArray();

        /// <summary>
        /// The animate flag here only reaches the event arguments and the task is already complete,
        /// whereas the plugin plays the popup's Animation and completes its task after it ends.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            if (stack.Contains(page))
            {
                throw new InvalidOperationException("This popup is already shown.");
            }

            stack.Add(page);
            page.Parent = Application.Current;
            page.SendAppearing();
            Pushed?.Invoke(this, new PopupNavigationEventArgs(page, animate));
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            if (stack.Count == 0)
            {
                throw new InvalidOperationException("No popup is shown.");
            }

            Remove(stack[stack.Count - 1], animate);
            return Task.CompletedTask;
        }

        public Task PopAllAsync(bool animate = true)
        {
            while (stack.Count > 0)
            {
                Remove(stack[stack.Count - 1], animate);
            }

            return Task.CompletedTask;
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            if (!stack.Contains(page))
            {
                throw new InvalidOperationException("This popup is not shown.");
            }

            Remove(page, animate);
            return Task.CompletedTask;
        }

        void Remove(PopupPage page, bool animate)
        {
            stack.Remove(page);
            page.SendDisappearing();
            page.Parent = null;
            Popped?.Invoke(this, new PopupNavigationEventArgs(page, animate));
        }
    }
}
