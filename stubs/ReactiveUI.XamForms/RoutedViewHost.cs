// Stand-in for ReactiveUI.XamForms (not served on NuGet): only the members this app calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ReactiveUI;
using Splat;
using Xamarin.Forms;

namespace ReactiveUI.XamForms
{
    /// <summary>
    /// A NavigationPage whose page stack follows the Router of the IScreen registered in
    /// Splat: one page per view model in Router.NavigationStack, each page found with
    /// ViewLocator.Current. When the user goes back (the NavigationPage pops a page the
    /// router still has) the router navigates back too.
    /// </summary>
    public class RoutedViewHost : NavigationPage
    {
        readonly IScreen screen;
        readonly IDisposable routerSubscription;
        bool reconciling;
        bool followingUser;

        public RoutedViewHost()
        {
            screen = Locator.Current.GetService<IScreen>();
            if (screen == null)
            {
                throw new InvalidOperationException(
                    "RoutedViewHost needs an IScreen registered in Splat (Locator.CurrentMutable.RegisterConstant(screen, typeof(IScreen))) before it is created.");
            }

            if (screen.Router == null)
            {
                throw new InvalidOperationException("RoutedViewHost: the registered IScreen has no Router.");
            }

            Popped += (sender, e) => OnUserPopped();
            PoppedToRoot += (sender, e) => OnUserPopped();
            routerSubscription = screen.Router.NavigationChanged.Subscribe(_ => OnMainThread(Reconcile));
            OnMainThread(Reconcile);
        }

        /// <summary>The screen whose router this host follows.</summary>
        public IScreen Screen => screen;

        static void OnMainThread(Action action)
        {
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(action);
            }
            else
            {
                action();
            }
        }

        static object ViewModelOf(Page page)
        {
            return page is IViewFor view ? view.ViewModel ?? page.BindingContext : page.BindingContext;
        }

        List<Page> PageStack()
        {
            return Navigation.NavigationStack.ToList();
        }

        static int CommonPrefix(IList<Page> pages, IList<IRoutableViewModel> routes)
        {
            int k = 0;
            while (k < pages.Count && k < routes.Count && ReferenceEquals(ViewModelOf(pages[k]), routes[k]))
            {
                k++;
            }

            return k;
        }

        /// <summary>Brings the page stack in step with the router's navigation stack.</summary>
        void Reconcile()
        {
            if (reconciling || followingUser)
            {
                return;
            }

            reconciling = true;
            try
            {
                IList<IRoutableViewModel> routes = screen.Router.NavigationStack.ToList();
                List<Page> pages = PageStack();
                int k = CommonPrefix(pages, routes);

                if (k > 0)
                {
                    // Pop what is above the common part, then push the rest.
                    for (int extra = pages.Count - k; extra > 0 && Navigation.NavigationStack.Count > k; extra--)
                    {
                        PopAsync(false);
                    }

                    PushFrom(routes, k);
                    return;
                }

                if (routes.Count == 0)
                {
                    // A NavigationPage cannot be empty: keep what is shown until the router has a page.
                    return;
                }

                // Nothing in common (first page, or NavigateAndReset): push the new pages, then
                // drop the old ones, which are below them now.
                if (PushFrom(routes, 0) > 0)
                {
                    foreach (Page old in pages)
                    {
                        Navigation.RemovePage(old);
                    }
                }
            }
            finally
            {
                reconciling = false;
            }
        }

        /// <summary>Pushes a page for each route from index start; returns how many were pushed.</summary>
        int PushFrom(IList<IRoutableViewModel> routes, int start)
        {
            int pushed = 0;
            for (int i = start; i < routes.Count; i++)
            {
                Page page = PageFor(routes[i]);
                if (page == null)
                {
                    break;
                }

                PushAsync(page, false);
                pushed++;
            }

            return pushed;
        }

        static Page PageFor(IRoutableViewModel viewModel)
        {
            IViewLocator locator = ViewLocator.Current;
            IViewFor view = viewModel == null ? null : locator.ResolveView(viewModel);
            if (view is not Page page)
            {
                string message = "RoutedViewHost: no page registered for " + (viewModel?.GetType().FullName ?? "null");
                Console.WriteLine(message);
                Debug.WriteLine(message);
                return null;
            }

            view.ViewModel = viewModel;
            return page;
        }

        /// <summary>
        /// The NavigationPage popped pages by itself (the user went back): when what is left
        /// is the start of the router's stack, the router navigates back to match.
        /// </summary>
        void OnUserPopped()
        {
            if (reconciling || followingUser)
            {
                return;
            }

            List<Page> pages = PageStack();
            IList<IRoutableViewModel> routes = screen.Router.NavigationStack.ToList();
            int k = CommonPrefix(pages, routes);
            if (k != pages.Count || routes.Count <= pages.Count)
            {
                return;
            }

            followingUser = true;
            try
            {
                int steps = routes.Count - pages.Count;
                for (int i = 0; i < steps; i++)
                {
                    screen.Router.NavigateBack.Execute().Subscribe(
                        _ => { },
                        ex => Console.WriteLine("RoutedViewHost: NavigateBack failed: " + ex.Message));
                }
            }
            finally
            {
                followingUser = false;
            }

            Reconcile();
        }
    }
}
