/*
 * Bridges a view's event to an ICommand by reflection. On attach, it finds the event by name,
 * builds a delegate to OnEvent of that event's handler type and subscribes it; on detach, it
 * unsubscribes. The behaviour copies the view's binding context, and follows its changes, so that
 * Command and CommandParameter can bind to the view's model. OnEvent then picks the parameter and
 * runs the command only when CanExecute allows.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// Runs Command when the named event of the view fires. The parameter is CommandParameter
    /// when set, else the event args passed through Converter when one is given.
    /// </summary>
    public class EventToCommandBehavior : Behavior<View>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));
        public static readonly BindableProperty ConverterProperty = BindableProperty.Create(nameof(Converter), typeof(IValueConverter), typeof(EventToCommandBehavior));

        View _view;
        Delegate _handler;
        EventInfo _event;

        public string EventName { get => (string)GetValue(EventNameProperty); set => SetValue(EventNameProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public IValueConverter Converter { get => (IValueConverter)GetValue(ConverterProperty); set => SetValue(ConverterProperty, value); }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            _view = bindable;
            // A behaviour does not inherit its view's binding context, so without this copy its
            // bindings would resolve against nothing.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnViewBindingContextChanged;
            // EventName is read once here, so it must be set before attaching; an unknown name
            // throws instead of failing silently.
            _event = bindable.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"EventToCommandBehavior: no event '{EventName}' on {bindable.GetType().Name}");
            // OnEvent takes object arguments, so it binds to any handler type whose arguments are
            // reference types, for example EventHandler<TextChangedEventArgs>.
            _handler = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent)).CreateDelegate(_event.EventHandlerType, this);
            _event.AddEventHandler(bindable, _handler);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            // If attaching threw before the event was found, _event stays null and nothing is
            // removed.
            _event?.RemoveEventHandler(bindable, _handler);
            bindable.BindingContextChanged -= OnViewBindingContextChanged;
            _view = null;
            base.OnDetachingFrom(bindable);
        }

        void OnViewBindingContextChanged(object sender, EventArgs e) => BindingContext = _view.BindingContext;

        void OnEvent(object sender, object eventArgs)
        {
            if (Command == null)
                return;
            // A set CommandParameter wins. Otherwise the converter gets the event args with the
            // view as its parameter, which is how SelectedIndexChangedConverter reads the picker.
            // Without a converter, the raw args are passed.
            var parameter = CommandParameter ?? (Converter != null ? Converter.Convert(eventArgs, typeof(object), _view, null) : eventArgs);
            if (Command.CanExecute(parameter))
                Command.Execute(parameter);
        }
    }
}
