/*
 * Builds a billing-details form in code: a header row over a scrollable grid of name, address and
 * contact fields with error labels, a transaction summary frame, and a Proceed button. The
 * constructor builds the tree first and then sets BindingContext to the given form, and every
 * source-less binding resolves against that form. CreateField chooses the input control and the
 * TextChanged command by runtime platform. Resources are looked up in the page first and then in
 * the application.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.OnlinePayment;
using pelriTia.MobileApp.Helpers;

using Xamarin.Forms;

using System;

namespace pelriTia.MobileApp.Views.UserModules.OnlinePayment
{
    public partial class BillingDetailsPage
    {

        #region Constructors

        public BillingDetailsPage(BillingDetailsForm viewModel)
        {
            // A failure while building the page is reported through Error() and not rethrown, so
            // the page can still be shown with whatever content it got.
            try
            {
                InitializeComponent();
                // Assigned after the tree exists so that all bindings resolve in one pass. If
                // InitializeComponent throws, this line is skipped and the page has no context.
                BindingContext = viewModel;
            }
            catch (Exception ex)
            {
                ex.Error();
            }
        }

        #endregion

        #region Layout

        private void InitializeComponent()
        {
            SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));
            NavigationPage.SetHasNavigationBar(this, false);

            var mainGrid = new Grid
            {
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } },
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Star } },
                Margin = new Thickness(0, 0, 0, 0)
            };
            mainGrid.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("BorderColor"));

            var swipeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
            mainGrid.GestureRecognizers.Add(swipeGesture);

            var header = new ContentView { BackgroundColor = Color.White };
            header.SetValue(TemplatedView.ControlTemplateProperty, GetStaticResource("BeamHeader"));
            Grid.SetRow(header, 0);
            Grid.SetColumn(header, 0);
            mainGrid.Children.Add(header);

            var formGrid = new Grid
            {
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = GridLength.Star } }
            };
            for (int i = 0; i < 9; i++)
            {
                formGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            var firstNameField = CreateField("First Name", 0, 0, new Thickness(0, 5, 5, 0), "FirstName", "FirstNameTextChangedCommand", "FirstNameTextChangedCommand");
            firstNameField.Children.Add(CreateErrorLabel("MandatoryFieldErrorMessage", "IsFirstNameErrorMessageVisible"));
            formGrid.Children.Add(firstNameField);

            var lastNameField = CreateField("Last Name", 0, 1, new Thickness(0, 5, 0, 0), "LastName", "LastNameTextChangedCommand", "LastNameTextChangedCommand");
            lastNameField.Children.Add(CreateErrorLabel("MandatoryFieldErrorMessage", "IsLastNameErrorMessageVisible"));
            formGrid.Children.Add(lastNameField);

            var streetOneField = CreateField("Street 1", 1, 0, new Thickness(0, 5, 5, 0), "StreetOne", null, "EmailTextChangedEventCommand");
            streetOneField.Children.Add(CreateErrorLabel("MandatoryFieldErrorMessage", "IsStreetOneErrorMessageVisible"));
            formGrid.Children.Add(streetOneField);

            formGrid.Children.Add(CreateField("Street 2", 1, 1, new Thickness(0, 5, 0, 0), "StreetTwo", null, "EmailTextChangedEventCommand"));
            formGrid.Children.Add(CreateField("City", 2, 0, new Thickness(0, 5, 5, 0), "City", null, "EmailTextChangedEventCommand"));
            formGrid.Children.Add(CreateField("Area", 2, 1, new Thickness(0, 5, 0, 0), "Area", null, "EmailTextChangedEventCommand"));
            formGrid.Children.Add(CreateField("Post Code", 3, 0, new Thickness(0, 5, 5, 0), "PostCode", null, "EmailTextChangedEventCommand"));
            formGrid.Children.Add(CreateField("Phone Number", 3, 1, new Thickness(0, 5, 0, 0), "PhoneNumber", null, "EmailTextChangedEventCommand"));

            var emailField = CreateField("Email", 4, 0, new Thickness(0, 5, 0, 0), "Email", null, "EmailTextChangedEventCommand", BindingMode.TwoWay, Keyboard.Email);
            Grid.SetColumnSpan(emailField, 2);
            emailField.Children.Add(CreateErrorLabel("MandatoryFieldErrorMessage", "IsEmailErrorMessageVisible"));
            emailField.Children.Add(CreateErrorLabel("InvalidEmailErrorMessage", "IsInvalidEmailErrorMessageVisible"));
            formGrid.Children.Add(emailField);

            var transactionGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = GridLength.Star } },
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var transactionTitle = new StackLayout();
            Grid.SetRow(transactionTitle, 0);
            Grid.SetColumn(transactionTitle, 0);
            Grid.SetColumnSpan(transactionTitle, 2);
            transactionTitle.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));
            transactionTitle.Children.Add(new Label { Text = "Transaction Details", FontAttributes = FontAttributes.Bold });
            transactionGrid.Children.Add(transactionTitle);

            transactionGrid.Children.Add(CreateCaptionLabel("Merchant Name", 1));
            transactionGrid.Children.Add(CreateCaptionLabel("Order Number", 2));

            var amountText = new FormattedString();
            amountText.Spans.Add(new Span { Text = "Amount " });
            amountText.Spans.Add(new Span { Text = "(" });
            var currencySpan = new Span();
            currencySpan.SetBinding(Span.TextProperty, new Binding("OnlinePaymentCurrencyCode", source: AppSettings.Current));
            amountText.Spans.Add(currencySpan);
            amountText.Spans.Add(new Span { Text = ")" });
            var amountCaption = CreateCaptionLabel(null, 3);
            amountCaption.FormattedText = amountText;
            transactionGrid.Children.Add(amountCaption);

            var merchantNameLabel = CreateValueLabel("MerchantName", 1);
            merchantNameLabel.HorizontalTextAlignment = TextAlignment.End;
            transactionGrid.Children.Add(merchantNameLabel);
            transactionGrid.Children.Add(CreateValueLabel("OrderNumber", 2));
            transactionGrid.Children.Add(CreateValueLabel("Amount", 3));

            var transactionFrame = new Frame
            {
                Padding = new Thickness(10),
                Margin = new Thickness(0),
                HasShadow = false,
                BorderColor = Color.Transparent,
                Content = transactionGrid
            };
            Grid.SetRow(transactionFrame, 5);
            Grid.SetColumn(transactionFrame, 0);
            Grid.SetColumnSpan(transactionFrame, 2);
            formGrid.Children.Add(transactionFrame);

            var proceedButton = new Button
            {
                Text = "Proceed",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.White,
                CornerRadius = 5,
                Margin = new Thickness(0, 10, 0, 0),
                Padding = new Thickness(10)
            };
            proceedButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
            proceedButton.SetBinding(Button.CommandProperty, new Binding("ProceedCommand"));
            Grid.SetRow(proceedButton, 6);
            formGrid.Children.Add(proceedButton);

            var scrollView = new ScrollView
            {
                Margin = new Thickness(10),
                Content = formGrid
            };
            Grid.SetRow(scrollView, 1);
            Grid.SetColumn(scrollView, 0);
            mainGrid.Children.Add(scrollView);

            var rootGrid = new Grid();
            rootGrid.Children.Add(mainGrid);
            Content = rootGrid;
        }

        /// <summary>
        /// Looks in the page's own resources first, then the application's, and returns null when
        /// neither has the key.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Builds one labelled input cell placed at row/column of the form grid. Android gets a
        /// BorderlessEditor and iOS an Entry, each bound to textPath and wired to a TextChanged
        /// command chosen per platform.
        /// </summary>
        private static StackLayout CreateField(string title, int row, int column, Thickness frameMargin, string textPath,
            string androidCommandPath, string iosCommandPath, BindingMode mode = BindingMode.Default, Keyboard androidKeyboard = null)
        {
            var stack = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(0, 0, 0, 10)
            };
            Grid.SetRow(stack, row);
            Grid.SetColumn(stack, column);
            stack.Children.Add(new Label { Text = title, FontAttributes = FontAttributes.Bold });

            View input = null;
            // Only Android and iOS get an input; on any other platform the field shows just its
            // title, with no frame and no binding.
            if (Device.RuntimePlatform == Device.Android)
            {
                var editor = new BorderlessEditor { Margin = new Thickness(5, 0, 0, 0) };
                // The named Small size is resolved for the control's own type, so the text size
                // follows each platform's default for that control.
                editor.FontSize = Device.GetNamedSize(NamedSize.Small, editor.GetType());
                editor.SetBinding(Editor.TextProperty, new Binding(textPath, mode));
                // The keyboard override reaches only the Android editor; the iOS Entry keeps its
                // default keyboard.
                if (androidKeyboard != null)
                {
                    editor.Keyboard = androidKeyboard;
                }
                editor.Behaviors.Add(CreateTextChangedBehavior(androidCommandPath));
                input = editor;
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                var entry = new Entry { Margin = new Thickness(5, 0, 0, 0) };
                entry.FontSize = Device.GetNamedSize(NamedSize.Small, entry.GetType());
                entry.SetBinding(Entry.TextProperty, new Binding(textPath, mode));
                entry.Behaviors.Add(CreateTextChangedBehavior(iosCommandPath));
                input = entry;
            }

            if (input != null)
            {
                stack.Children.Add(new Frame
                {
                    Padding = new Thickness(0),
                    CornerRadius = 0,
                    Margin = frameMargin,
                    HeightRequest = 40,
                    HasShadow = false,
                    BorderColor = Color.Transparent,
                    Content = input
                });
            }

            return stack;
        }

        /// <summary>
        /// The behavior listens for the input's TextChanged event and runs the bound command when
        /// one is set.
        /// </summary>
        private static EventToCommandBehavior CreateTextChangedBehavior(string commandPath)
        {
            var behavior = new EventToCommandBehavior();
            behavior.SetValue(EventToCommandBehavior.EventNameProperty, "TextChanged");
            // A null path leaves the behavior without a command, so TextChanged fires but nothing
            // runs.
            if (commandPath != null)
            {
                behavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding(commandPath));
            }
            return behavior;
        }

        /// <summary>
        /// The message text and its visibility come from separate view-model properties, so the
        /// label stays in the layout and only toggles IsVisible.
        /// </summary>
        private static Label CreateErrorLabel(string textPath, string visiblePath)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                FontSize = 10,
                Margin = new Thickness(0, 0, 0, 10),
                TextColor = Color.Red
            };
            label.SetBinding(Label.TextProperty, new Binding(textPath));
            label.SetBinding(VisualElement.IsVisibleProperty, new Binding(visiblePath));
            return label;
        }

        /// <summary>
        /// Passing null leaves Text unset so the caller can assign FormattedText instead, as the
        /// amount caption does.
        /// </summary>
        private static Label CreateCaptionLabel(string text, int row)
        {
            var label = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HeightRequest = 20
            };
            if (text != null)
            {
                label.Text = text;
            }
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 0);
            return label;
        }

        /// <summary>
        /// Values sit in the second column, opposite the caption in the same row.
        /// </summary>
        private static Label CreateValueLabel(string textPath, int row)
        {
            // EndAndExpand pushes the value to the right edge of column 1, and merchantNameLabel
            // additionally right-aligns its wrapped text.
            var label = new Label
            {
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            label.SetBinding(Label.TextProperty, new Binding(textPath));
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 1);
            return label;
        }

        #endregion

    }
}
