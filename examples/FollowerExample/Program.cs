/*
 * Builds a tool window from the skin's controls and wires it to the AppSync status values in HKLM.
 * The skin's mode setters write ModeStatus, SspStatus and IbnrStatus directly. Two registry
 * monitors watch SspStatus and ModeStatus and refresh the matching controls on the UI thread. The
 * Application and its merged menu style must exist before the menu items are built, and the
 * monitors start only after their handlers are attached.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FollowerCore;
using FollowerCore.Utilities;
using FollowerSkin;
using FollowerSkin.Templates;
using Microsoft.Win32;

namespace FollowerExample
{
    /// <summary>
    /// A Follower window put together in code from the skin's controls. Windows only.
    /// </summary>
    public static class Program
    {
        #region Main

        [STAThread]
        public static void Main()
        {
            // Created first because constructing it registers the pack URI scheme that the next
            // line's Uri needs.
            Application app = new Application();
            app.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/FollowerSkin;component/Templates/CustomMenu.xaml") });
            FollowerLog.SaveOnExit();

            // The driver's service would act on these requests; here they are written straight to the status values
            SkinClass.SetOutputMode = mode => WriteStatus("ModeStatus", (int)mode);
            SkinClass.SetSspMode = mode => WriteStatus("SspStatus", (int)mode);
            SkinClass.SetIbnrMode = (mode, click) =>
            {
                int status = 0;
                // Status starts from 0 when IbnrStatus is absent, because ReadInt32 then leaves it
                // untouched.
                RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "IbnrStatus", ref status);
                bool thisCall = (mode == GlobalDefinitions.IbnrValues.IBNR_ON || mode == GlobalDefinitions.IbnrValues.IBNR_OFF);
                // IBNR_ON and IBNR_OFF touch bit 1 and the ALWAYS requests touch bit 4, so the
                // other bit survives. For example, status 4 with IBNR_ON gives 4 | 1 = 5, and
                // IBNR_ALWAYS_OFF after that gives 5 & ~4 = 1.
                int bit = (int)(thisCall ? GlobalDefinitions.IbnrValues.IBNR_ON : GlobalDefinitions.IbnrValues.IBNR_ALWAYS_FLAG);
                bool on = (mode == GlobalDefinitions.IbnrValues.IBNR_ON || mode == GlobalDefinitions.IbnrValues.IBNR_ALWAYS_ON);
                WriteStatus("IbnrStatus", on ? (status | bit) : (status & ~bit));
            };

            // The last argument is the default for a missing value; the setters above write the
            // very values these monitors watch.
            RegistryMonitor<int> sspMonitor = new RegistryMonitor<int>(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "SspStatus", (int)GlobalDefinitions.SspValues.SSP_ON);
            RegistryMonitor<int> modeMonitor = new RegistryMonitor<int>(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "ModeStatus", (int)GlobalDefinitions.OutputModeValues.Music);

            Window window = new Window { Title = "Follower", Topmost = true, WindowStyle = WindowStyle.ToolWindow };
            SkinClass skin = new SkinClass(window, GlobalDefinitions.AppTypes.Player);
            AudioSspControl sspControl = new AudioSspControl();
            AudioModeControl modeControl = new AudioModeControl();
            ExpandButton expandButton = new ExpandButton();
            Image image = new Image();

            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(expandButton);
            panel.Children.Add(modeControl);
            panel.Children.Add(sspControl);
            Border border = new Border { Child = panel };
            window.Content = border;

            // True from the start because Loaded expands the window; each click picks contract or
            // expand from it and then flips it.
            bool expanded = true;
            window.Loaded += delegate { skin.ExpandFollower(border, image, false, false); };
            expandButton.Click += delegate
            {
                if (expanded)
                {
                    skin.ContractFollower(border, image, false);
                }
                else
                {
                    skin.ExpandFollower(border, image, false, false);
                }
                expanded = !expanded;
            };

            ContextMenu menu = new ContextMenu();
            foreach (string header in new string[] { LocalizableStrings.NamedStrings.Movie, LocalizableStrings.NamedStrings.Music, LocalizableStrings.NamedStrings.Voice, LocalizableStrings.NamedStrings.SA_OnlyMyVoice, LocalizableStrings.NamedStrings.Bypass, LocalizableStrings.NamedStrings.SA_MultipleVoices, "IbnrThisCall", "IbnrAlways" })
            {
                // FindResource throws when CustomMenuItem is missing, so this depends on the
                // dictionary merged above.
                menu.Items.Add(new MenuItem { Header = header, Icon = new Image(), Style = (Style)app.FindResource("CustomMenuItem") });
            }
            border.ContextMenu = menu;

            // BeginInvoke queues the refresh on the UI thread whatever thread raises the event,
            // without blocking the thread that raised it.
            sspMonitor.RegistryKeyChangedEvent += delegate { app.Dispatcher.BeginInvoke(new Action(sspControl.SetControlSsp)); };
            modeMonitor.RegistryKeyChangedEvent += delegate { app.Dispatcher.BeginInvoke(new Action(modeControl.SetControlMode)); };
            sspMonitor.Start();
            modeMonitor.Start();

            // Run blocks until the window closes.
            app.Run(window);
        }

        #endregion

        #region Private methods

        private static void WriteStatus(string valueName, int value)
        {
            RegistryUtils.WriteInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, valueName, value);
        }

        #endregion
    }
}
