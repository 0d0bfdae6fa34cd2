/*
 * Provides a right-hand popup menu with two fixed entries, Settings and Logout. A tap closes the
 * topmost popup, then either navigates to SettingsForm or calls HelperMethods.Logout with the host
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    public class RightMenuPanelForm : ViewModelBase
    {
        IList<ModuleStructureView> _menuList = new List<ModuleStructureView>();

        public ICommand ListTappedCommand { get; set; }

        public IList<ModuleStructureView> MenuList
        {
            get => _menuList;
            set => this.RaiseAndSetIfChanged(ref _menuList, value);
        }

        public RightMenuPanelForm(IScreen hostscreen = null) : base(hostscreen)
        {
            InitializePage();
        }

        private async void InitializePage()
        {
            AddMenus();
            ListTappedCommand = new Command<ModuleStructureView>(ListViewTapped);
        }

        private async void ListViewTapped(ModuleStructureView item)
        {
            try
            {
                if (item != null)
                {
                    if (PopupNavigation.Instance.PopupStack.Any())
                    {
                        var dialog = PopupNavigation.Instance.PopupStack.Reverse().FirstOrDefault();
                        await PopupNavigation.Instance.RemovePageAsync(dialog);
                    }
                    // Dispatch compares the lowercased ModuleName, so the names written in
                    // AddMenus must lowercase to "settings" or "logout"; any other entry only
                    // closes the popup.
                    if (item.ModuleName.ToLower().Equals("settings"))
                    {
                        var _form = new SettingsForm();
                        _form.MenuVisible = true;
                        // The page title is the menu text as written in AddMenus, "Settings".
                        _form.PageTitle = item.ModuleName;
                        HostScreen.Router.Navigate.Execute(_form).Subscribe();
                    }
                    else if (item.ModuleName.ToLower().Equals("logout"))
                    {
                        HelperMethods.Logout(this.HostScreen);
                    }
                }
            }
            catch (System.Exception ex)
            {
                HelperMethods.DisplayException(ex, string.Empty);
            }
        }

        /// <summary>
        /// Appends to the existing MenuList rather than replacing it, so a second call would add
        /// duplicate entries. The Settings icon comes from app settings, while the Logout icon is a
        /// fixed file name.
        /// </summary>
        void AddMenus()
        {
            var _menu = new ModuleStructureView();
            _menu.ModuleName = "Settings";
            _menu.ModuleImageUrl = AppSettings.Current.SettingsMenuImageUrl;
            MenuList.Add(_menu);
            _menu = new ModuleStructureView();
            _menu.ModuleName = "Logout";
            _menu.ModuleImageUrl = "logout_icon.png";
            MenuList.Add(_menu);
        }
    }
}
