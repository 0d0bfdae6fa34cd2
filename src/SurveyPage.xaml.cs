/*
 * Survey page that consumes every hardware back press, sets App survey flags while visible, and
 * relays right swipes through MessagingCenter messages sent with an empty-string sender.
 */
using System;

using pelriTia.MobileApp.Forms;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class SurveyPage : ContentPageBase<SurveyForm>
    {
        protected override bool OnBackButtonPressed( )
        {
            // A mandated survey, or one opened from login, swallows the press with no navigation
            // at all.
            if ( App.IsMandateSurvey || App.IsSurveyFromLogin )
            {
                return true;
            }
            else
            {
                // Otherwise a ViewModelBase binding context handles the back step, and returning
                // true still stops the default page pop.
                if ( this.BindingContext is ViewModelBase viewModelBase )
                {
                    viewModelBase.HandleMenuSelectionOnBack( );
                }
                return true;
            }
        }

        protected override void OnDisappearing( )
        {
            base.OnDisappearing( );
            // Both flags are cleared on leaving, so later code no longer sees a survey as active.
            App.IsSurveyOn = false;
            App.IsSurveyFromLogin = false;
            Xamarin.Forms.MessagingCenter.Unsubscribe<string>( "", "SurveyRightSwipe" );
            Xamarin.Forms.MessagingCenter.Unsubscribe<string>( "", "SurveyRightSwipeSubscribe" );
        }

        protected override void OnAppearing( )
        {
            base.OnAppearing( );
            App.IsSurveyOn = true;
            Xamarin.Forms.MessagingCenter.Send<string>( "", "SurveyRightSwipeSubscribe" );
        }

        void SwipeGestureScrollView_SwipeRight( object sender , EventArgs e )
        {
            Xamarin.Forms.MessagingCenter.Send<string>( "" , "SurveyRightSwipe" );
        }
    }
}
