// Stand-in for ReactiveUI.XamForms (not served on NuGet): only the members this app calls.
// ReactiveUI's WhenActivated throws unless some IActivationForViewFetcher claims the view type;
// this one claims Xamarin.Forms pages and is registered in Splat when this assembly loads.
using System;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using Splat;
using Xamarin.Forms;

namespace ReactiveUI.XamForms
{
    /// <summary>A page is active from its Appearing event until its Disappearing event.</summary>
    public class PageActivationForViewFetcher : IActivationForViewFetcher
    {
        public int GetAffinityForView(Type view)
        {
            return typeof(Page).IsAssignableFrom(view) ? 10 : 0;
        }

        public IObservable<bool> GetActivationForView(IActivatableView view)
        {
            if (view is not Page page)
            {
                return Observable.Empty<bool>();
            }

            IObservable<bool> appearing = Observable.FromEventPattern<EventHandler, EventArgs>(
                h => page.Appearing += h, h => page.Appearing -= h).Select(_ => true);
            IObservable<bool> disappearing = Observable.FromEventPattern<EventHandler, EventArgs>(
                h => page.Disappearing += h, h => page.Disappearing -= h).Select(_ => false);
            return appearing.Merge(disappearing).DistinctUntilChanged();
        }

        /// <summary>Registers the fetcher in Splat unless one that handles pages is there already.</summary>
        public static void EnsureRegistered()
        {
            IMutableDependencyResolver resolver = Locator.CurrentMutable;
            if (resolver == null)
            {
                return;
            }

            foreach (IActivationForViewFetcher fetcher in Locator.Current.GetServices<IActivationForViewFetcher>())
            {
                if (fetcher is PageActivationForViewFetcher)
                {
                    return;
                }
            }

            resolver.Register(() => new PageActivationForViewFetcher(), typeof(IActivationForViewFetcher));
        }
    }

    static class ModuleSetup
    {
#pragma warning disable CA2255 // a library module initializer is what we want here
        [ModuleInitializer]
        internal static void RegisterActivation()
        {
            // Runs again whenever the app swaps Splat's resolver.
            Locator.RegisterResolverCallbackChanged(PageActivationForViewFetcher.EnsureRegistered);
        }
#pragma warning restore CA2255
    }
}
