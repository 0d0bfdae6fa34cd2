/*
 * Builds a tabbed page with one tab for each value of MessageFromSchoolForm.MsgPageType. The
 * constructor first sets a TabViewControl as the page content, then CreateTab walks the enum
 * values. For each value it runs the view model's MsgSchoolCommand with that value's page info and
 * wraps the view model's TabViewContentView in a titled TabItem. All tabs are added to the control
 * in a single call at the end.
 */
using System.Reactive.Linq;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.DataModels;
using ReactiveUI;
using ReactiveUI.XamForms;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using Xam.Plugin.TabView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageFromSchool : ContentPageBase<MessageFromSchoolForm>
    {
        /// <summary>
        /// Points back to this page and is set in InitializeComponent, so CreateTab reads the view
        /// model through it.
        /// </summary>
        private ContentPageBase<MessageFromSchoolForm> MessagePage;
        private TabViewControl beamMessageFromSchoolPage;

        public MessageFromSchool()
        {
            try
            {
                InitializeComponent();
                // Must run after InitializeComponent, because CreateTab uses the MessagePage and
                // beamMessageFromSchoolPage fields assigned there.
                CreateTab();
            }
            catch (Exception error) { }
        }

        private void InitializeComponent()
        {
            MessagePage = this;
            beamMessageFromSchoolPage = new TabViewControl();
            Content = beamMessageFromSchoolPage;
        }

        public void CreateTab()
        {
            try
            {
                List<TabItem> tabItems = new List<TabItem>();

                // Tabs appear in the order Enum.GetValues returns, which is ascending by
                // underlying numeric value.
                foreach (var item in (IEnumerable<MessageFromSchoolForm.MsgPageType>)Enum.GetValues(typeof(MessageFromSchoolForm.MsgPageType)))
                {
                    // An exception for one enum value skips only that tab; the remaining values
                    // still produce tabs.
                    try
                    {
                        var keyName = Common.EnumHelper.GetDescription(typeof(MessageFromSchoolForm.MsgPageType), (int)item);
                        UIPageInfo pageInfo = new UIPageInfo()
                        {
                            UIPageDisplayName = keyName,
                            UIPageIndex = (int)item
                        };

                        // The ReactiveCommand's observable runs when subscribed.
                        // TabViewContentView is then read for this page's content.
                        MessagePage.ViewModel.MsgSchoolCommand.Execute(pageInfo).Subscribe();
                        tabItems.Add(GetTabItemView(pageInfo, MessagePage.ViewModel.TabViewContentView));
                    }
                    catch (Exception error) { }
                }
                beamMessageFromSchoolPage.AddTabsAndAnimate(tabItems, false);
            }
            catch (Exception error) { }
        }

        TabItem GetTabItemView(UIPageInfo pageInfo, View tabContentView)
        {
            try
            {
                TabItem tabItem = new TabItem();

                // A null content view is replaced with an empty ContentView, so the tab still
                // shows its title.
                if (tabContentView != null)
                {
                    tabItem = new TabItem()
                    {
                        Title = pageInfo.UIPageDisplayName,
                        Content = tabContentView
                    };
                }
                else
                {
                    tabItem = new TabItem()
                    {
                        Title = pageInfo.UIPageDisplayName,
                        Content = new ContentView()
                    };
                }
                return tabItem;
            }
            catch (Exception error) { }
            // Reached only when building the tab throws, and yields an untitled, empty tab.
            return new TabItem();
        }
    }
}
