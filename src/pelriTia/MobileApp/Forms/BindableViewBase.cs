using System.ComponentModel;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// Change notification for the Bindable* screen models and the settings, so that they can
    /// use RaiseAndSetIfChanged. Not ReactiveObject: AutoMapper 8 fails on types with a generic
    /// interface such as ReactiveObject's IReactiveNotifyPropertyChanged&lt;IReactiveObject&gt;,
    /// and ReactiveObject's [DataContract] would keep its properties out of the saved JSON.
    /// </summary>
    public abstract class BindableViewBase : IReactiveObject
    {
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        protected BindableViewBase()
        {
            // RaiseAndSetIfChanged raises the two events only for objects that asked for them.
            this.SubscribePropertyChangingEvents();
            this.SubscribePropertyChangedEvents();
        }

        void IReactiveObject.RaisePropertyChanging(PropertyChangingEventArgs args) => PropertyChanging?.Invoke(this, args);
        void IReactiveObject.RaisePropertyChanged(PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);
    }
}
