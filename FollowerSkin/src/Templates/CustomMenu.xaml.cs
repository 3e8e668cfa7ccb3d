/*
 * Code behind for a context menu template shared by the mode, SSP and IBNR menu items. On Loaded,
 * each item compares its label with the localized names and reads the matching registry status to
 * show or hide its check mark. The two IBNR items are recognised by fixed keys, and their label
 * and icon are rewritten to the action they now offer. On mouse-up the current label picks which
 * SkinClass setter to call, and the IBNR items flip their own label and icon afterwards. FindChild
 * is the depth-first search both handlers use to reach named template parts.
 */
using System;
using FollowerCore;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FollowerCore.Utilities;
using Microsoft.Win32;
using FollowerSkin;

namespace FollowerSkin.Templates
{
    /// <summary>
    /// Interaction logic for CustomMenu.xaml
    /// </summary>
    public partial class CustomMenu : ResourceDictionary
    {
        /// <summary>
        /// Holds the check image of the most recently loaded item; each Loaded call overwrites it,
        /// so it only tracks one item at a time.
        /// </summary>
        private Image image;

        private void CustomMenu_Loaded(object sender, RoutedEventArgs e)
        {
            // Sender is the templated menu element. Both parts are looked up by name and used
            // without a null check, so the template must contain them.
            ContentPresenter presenter = FindChild<ContentPresenter>(sender as DependencyObject, "cpContextMenu");
            image = FindChild<Image>(sender as DependencyObject, "imgCheck");
            var mode = -1;
            // Same bit-30 mask as in the other controls; the mode and SSP values are read for
            // every item, whatever label it carries.
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "ModeStatus", ref mode);
            mode &= ~(1 << 30);
            // These casts need Content to be a string or null; another type would throw.
            if ((string)presenter.Content == LocalizableStrings.NamedStrings.Movie)
            {
                // The check image is visible only when the item's mode equals the stored one; a
                // label matching no branch keeps its template visibility.
                image.Visibility = mode == (int)GlobalDefinitions.OutputModeValues.Movie ? Visibility.Visible : Visibility.Hidden;
            }
            else if ((string)presenter.Content == LocalizableStrings.NamedStrings.Music)
            {
                image.Visibility = mode == (int)GlobalDefinitions.OutputModeValues.Music ? Visibility.Visible : Visibility.Hidden;
            }
            else if ((string)presenter.Content == LocalizableStrings.NamedStrings.Voice)
            {
                image.Visibility = mode == (int)GlobalDefinitions.OutputModeValues.Voice ? Visibility.Visible : Visibility.Hidden;
            }

            var ssp = -1;
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "SspStatus", ref ssp);
            ssp = ssp & ~(1 << 30);
            if ((string)presenter.Content == LocalizableStrings.NamedStrings.SA_OnlyMyVoice)
            {
                image.Visibility = ssp == (int)GlobalDefinitions.SspValues.SSP_ON ? Visibility.Visible : Visibility.Hidden;
            }
            else if ((string)presenter.Content == LocalizableStrings.NamedStrings.Bypass)
            {
                image.Visibility = ssp == (int)GlobalDefinitions.SspValues.SSP_BYPASS ? Visibility.Visible : Visibility.Hidden;
            }
            else if ((string)presenter.Content == LocalizableStrings.NamedStrings.SA_MultipleVoices)
            {
                image.Visibility = ssp == (int)GlobalDefinitions.SspValues.SSP_MULTI_ON ? Visibility.Visible : Visibility.Hidden;
            }

            // The literal keys IbnrThisCall and IbnrAlways mark the two IBNR items. Loaded swaps
            // them for a localized label, so a later Loaded on the same item no longer enters
            // these branches, and mouse-up matches the localized text.
            if ((string)presenter.Content == "IbnrThisCall")
            {
                int lastStatus = -1;
                RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "IbnrStatus", ref lastStatus);
                var icon = FindChild<ContentPresenter>(sender as DependencyObject, "cpMenuIcon");
                // Enabled when every bit of IBNR_ON is set in the status. The label then offers
                // the opposite action: a status with IBNR_ON set shows ThisCallIbnrDisable and the
                // ON icon.
                var enableIbnr = (lastStatus & (int)GlobalDefinitions.IbnrValues.IBNR_ON) == (int)GlobalDefinitions.IbnrValues.IBNR_ON;
                (icon.Content as Image).Source = enableIbnr ? new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/IBNR-ON.png", UriKind.RelativeOrAbsolute))
                    : new BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/IBNR-OFF.png", UriKind.RelativeOrAbsolute));

                presenter.Content = enableIbnr ? LocalizableStrings.NamedStrings.ThisCallIbnrDisable:LocalizableStrings.NamedStrings.ThisCallIbnrEnable;
                // IBNR items use their icon instead of the check mark, so the check stays hidden
                // and the label margin is changed.
                image.Visibility = Visibility.Hidden;
                presenter.Margin = new Thickness(17, 0, 36, 0);
            }
            else if ((string)presenter.Content == "IbnrAlways")
            {
                int lastStatus = -1;
                RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "IbnrStatus", ref lastStatus);
                var icon = FindChild<ContentPresenter>(sender as DependencyObject, "cpMenuIcon");
                // Same test against the IBNR_ALWAYS_FLAG bits for the persistent setting.
                var enableIbnr = (lastStatus & (int)GlobalDefinitions.IbnrValues.IBNR_ALWAYS_FLAG) == (int)GlobalDefinitions.IbnrValues.IBNR_ALWAYS_FLAG;
                (icon.Content as Image).Source = enableIbnr ? new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/IBNR-ON.png", UriKind.RelativeOrAbsolute))
                    : new BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/IBNR-OFF.png", UriKind.RelativeOrAbsolute));

                presenter.Content = enableIbnr ? LocalizableStrings.NamedStrings.AlwaysDisableIbnr : LocalizableStrings.NamedStrings.AlwaysEnableIbnr;
                image.Visibility = Visibility.Hidden;
                presenter.Margin = new Thickness(17, 0, 36, 0);
            }
        }


        /// <summary>
        /// Dispatches on the item's label text at release time. Mode and SSP items only call
        /// SkinClass, and their check marks are set again on the next Loaded. IBNR items pass true
        /// to SetIbnrMode and then swap label and icon in place, so the next click on the same item
        /// sends the opposite value without rereading the registry.
        /// </summary>
        private void cpContextMenu_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ContentPresenter presenter = FindChild<ContentPresenter>(sender as DependencyObject, "cpContextMenu");
            if ((string)presenter.Content == LocalizableStrings.NamedStrings.Movie)
            {
                SkinClass.SetOutputMode(GlobalDefinitions.OutputModeValues.Movie);
            }
            else if ((string)presenter.Content == LocalizableStrings.NamedStrings.Music)
            {
                SkinClass.SetOutputMode(GlobalDefinitions.OutputModeValues.Music);
            }
            else if ((string)presenter.Content == LocalizableStrings.NamedStrings.Voice)
            {
                SkinClass.SetOutputMode(GlobalDefinitions.OutputModeValues.Voice);
            }
            else if ((string)presenter.Content == LocalizableStrings.NamedStrings.SA_OnlyMyVoice)
            {
                SkinClass.SetSspMode(GlobalDefinitions.SspValues.SSP_ON);
            }
            else if ((string)presenter.Content == LocalizableStrings.NamedStrings.Bypass)
            {
                SkinClass.SetSspMode(GlobalDefinitions.SspValues.SSP_BYPASS);
            }
            else if ((string)presenter.Content == LocalizableStrings.NamedStrings.SA_MultipleVoices)
            {
                SkinClass.SetSspMode(GlobalDefinitions.SspValues.SSP_MULTI_ON);
            }
            else if ((string)presenter.Content == LocalizableStrings.NamedStrings.ThisCallIbnrDisable)
            {
                // Example: an item reading ThisCallIbnrDisable sends IBNR_OFF, becomes
                // ThisCallIbnrEnable and shows IBNR-OFF; clicking again sends IBNR_ON and restores
                // both.
                SkinClass.SetIbnrMode(GlobalDefinitions.IbnrValues.IBNR_OFF, true);
                presenter.Content = LocalizableStrings.NamedStrings.ThisCallIbnrEnable;
                var icon = FindChild<ContentPresenter>(sender as DependencyObject, "cpMenuIcon");
                (icon.Content as Image).Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/IBNR-OFF.png", UriKind.RelativeOrAbsolute));
            }
            else if ((string)presenter.Content == LocalizableStrings.NamedStrings.ThisCallIbnrEnable)
            {
                SkinClass.SetIbnrMode(GlobalDefinitions.IbnrValues.IBNR_ON,true);
                presenter.Content = LocalizableStrings.NamedStrings.ThisCallIbnrDisable;
                var icon = FindChild<ContentPresenter>(sender as DependencyObject, "cpMenuIcon");
                (icon.Content as Image).Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/IBNR-ON.png", UriKind.RelativeOrAbsolute));
            }
            else if ((string)presenter.Content == LocalizableStrings.NamedStrings.AlwaysDisableIbnr)
            {
                // The persistent pair works the same way with IBNR_ALWAYS_OFF and IBNR_ALWAYS_ON.
                SkinClass.SetIbnrMode(GlobalDefinitions.IbnrValues.IBNR_ALWAYS_OFF, true);
                presenter.Content = LocalizableStrings.NamedStrings.AlwaysEnableIbnr;
                var icon = FindChild<ContentPresenter>(sender as DependencyObject, "cpMenuIcon");
                (icon.Content as Image).Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/IBNR-OFF.png", UriKind.RelativeOrAbsolute));
            }
            else if ((string)presenter.Content == LocalizableStrings.NamedStrings.AlwaysEnableIbnr)
            {
                SkinClass.SetIbnrMode(GlobalDefinitions.IbnrValues.IBNR_ALWAYS_ON, true);
                presenter.Content = LocalizableStrings.NamedStrings.AlwaysDisableIbnr;
                var icon = FindChild<ContentPresenter>(sender as DependencyObject, "cpMenuIcon");
                (icon.Content as Image).Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/IBNR-ON.png", UriKind.RelativeOrAbsolute));
            }
        }
        // 递归遍历 Visual Tree 寻找子控件的方法   
        public T FindChild<T>(DependencyObject depObj, string childName) where T : DependencyObject
        {
            // 如果对象为空返回null   
            if (depObj == null)
                return null;
            // 如果对象类型为目标类型  
            if (depObj is T && ((depObj as FrameworkElement).Name == childName))
                return depObj as T;
            // 遍历所有子节点  
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                // Children are searched in index order, and each subtree is searched fully before
                // the next, so the first match in that order wins. The start node itself is tested
                // first, so a named match there ends the search at once.
                var child = VisualTreeHelper.GetChild(depObj, i);
                // 递归查找子节点  
                T result = FindChild<T>(child, childName);
                // 如果找到结果那么返回  
                if (result != null)
                    return result;
            }
            // 未找到结果那么返回null  
            return null;
        }
    }
}
