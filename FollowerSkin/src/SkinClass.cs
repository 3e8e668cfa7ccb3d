/*
 * Animates a WPF window between a narrow contracted size and a wide expanded size, and briefly
 * widens it for a signalled event. All sizes, durations, corner radii and colors come as strings
 * from SkinSettings and are parsed with Convert.ToInt32 or ColorConverter, so a non-numeric
 * resource throws, and a null one parses as 0. Expanding and contracting each run two storyboards
 * on the window at once: one slides Left by half the width change so the window keeps its centre,
 * and one animates Width. When the width storyboard completes, the static AnimationCompleted
 * callback is raised with true after expanding and false after contracting.
 */
namespace FollowerSkin
{
	using FollowerCore;
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows.Media.Animation;
	using System.Windows.Resources;
	using System.Windows.Threading;

	public class SkinClass
	{
		public delegate void SetOutputModeDelegate(GlobalDefinitions.OutputModeValues newMode);

		public delegate void SetSspModeDelegate(GlobalDefinitions.SspValues newMode);

		public delegate void SetIbnrModeDelegate(GlobalDefinitions.IbnrValues newMode, bool click);

		public delegate void AnimationCompletedDelegate(bool expand);

		public static SetOutputModeDelegate SetOutputMode;

		public static SetSspModeDelegate SetSspMode;

		public static SetIbnrModeDelegate SetIbnrMode;

		/// <summary>
		/// Raised from each width storyboard's Completed handler. It is null-checked before every
		/// call, so leaving it unassigned just skips the notification.
		/// </summary>
		public static AnimationCompletedDelegate AnimationCompleted;

		private System.Windows.Window mainWindow;

		/// <summary>
		/// Static, so it is shared by every instance, and each constructor call overwrites it. It
		/// selects the background colors when expanding and contracting.
		/// </summary>
		public static GlobalDefinitions.AppTypes AppType;

		public System.Windows.Controls.ToolTip castToolTip;

		public SkinClass(System.Windows.Window win, GlobalDefinitions.AppTypes type)
		{
			this.mainWindow = win;
			AppType = type;
		}

		public int ContractFollower(System.Windows.Controls.Border bdr, System.Windows.Controls.Image img, bool maximized)
		{
			double left = this.mainWindow.Left;
			// Half the width difference uses integer division. For example, with max 300 and min
			// 100, Left moves right by 100, which keeps the narrower window centred on the same
			// point. An odd difference such as 201 truncates to 100.
			double afterLeft = left + (Convert.ToInt32(SkinSettings.IntAppWidthMax) - Convert.ToInt32(SkinSettings.IntAppWidthMin)) / 2;
			DoubleAnimation leftAnimation = new DoubleAnimation();
			// Stop releases Left once the animation ends, which would snap it back to From. The
			// Completed handler therefore writes afterLeft as the final local value.
			leftAnimation.FillBehavior = FillBehavior.Stop;
			leftAnimation.From = left;
			leftAnimation.To = afterLeft;
			leftAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(Convert.ToInt32(SkinSettings.IntAppAnimationSpeedContract)));
			Storyboard leftStoryBoard = new Storyboard();
			leftStoryBoard.Children.Add(leftAnimation);
			Storyboard.SetTarget(leftAnimation, this.mainWindow);
			Storyboard.SetTargetProperty(leftAnimation, new System.Windows.PropertyPath("(Left)"));
			leftStoryBoard.Completed += delegate (object sender, EventArgs e)
			{
				this.mainWindow.Left = afterLeft;
			};
			leftStoryBoard.Begin();
			DoubleAnimation widthAnimation = new DoubleAnimation();
			widthAnimation.From = Convert.ToInt32(SkinSettings.IntAppWidthMax);
			widthAnimation.To = Convert.ToInt32(SkinSettings.IntAppWidthMin);
			widthAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(Convert.ToInt32(SkinSettings.IntAppAnimationSpeedContract)));
			Storyboard widthStoryboard = new Storyboard();
			widthStoryboard.Children.Add(widthAnimation);
			Storyboard.SetTarget(widthAnimation, this.mainWindow);
			Storyboard.SetTargetProperty(widthAnimation, new System.Windows.PropertyPath("(Width)"));
			widthStoryboard.Completed += delegate (object sender, EventArgs e)
			{
				// The final sizing and restyling are queued at Background priority on the
				// application dispatcher. They run after pending higher-priority UI work rather
				// than inside the Completed callback.
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(delegate ()
				{
					// Height becomes the minimum plus 1 and Width the minimum minus 12. With min
					// height 40 and min width 100, that gives 41 by 88. The corner radius and the
					// solid background switch only now, after the width animation has ended.
					this.mainWindow.Height = Convert.ToInt32(SkinSettings.IntAppHeightMin) + 1;
					this.mainWindow.Width = Convert.ToInt32(SkinSettings.IntAppWidthMin) - 12;
					bdr.CornerRadius = new System.Windows.CornerRadius(Convert.ToInt32(SkinSettings.IntAppCornerRadiusMin));
					bdr.Background = (SkinClass.AppType == GlobalDefinitions.AppTypes.Communication) ? new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantVoIP)) : new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantPlayer));
					if (SkinClass.AnimationCompleted != null)
					{
						SkinClass.AnimationCompleted(false);
					}
				}));
			};
			widthStoryboard.Begin();
			// Returns the contracted height at once, before either storyboard finishes, and
			// without the +1 applied in the deferred step.
			return Convert.ToInt32(SkinSettings.IntAppHeightMin);
		}

		public int ExpandFollower(System.Windows.Controls.Border bdr, System.Windows.Controls.Image img, bool maximized, bool isRecordingApp)
		{
			// Runs only when the window is not already at full width, so repeated calls do
			// nothing. The maximum height is still returned either way.
			if (this.mainWindow.Width != Convert.ToInt32(SkinSettings.IntAppWidthMax))
			{
				LinearGradientBrush backgroundGradiant = new LinearGradientBrush();
				backgroundGradiant.StartPoint = new System.Windows.Point(0.0, 0.0);
				backgroundGradiant.EndPoint = new System.Windows.Point(1.0, 1.0);

				System.Windows.Media.Color colorStart = (AppType == GlobalDefinitions.AppTypes.Player) ? (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantPlayerStart) : (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantVoIPStart);
				System.Windows.Media.Color colorEnd = (AppType == GlobalDefinitions.AppTypes.Player) ? (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantPlayerEnd) : (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantVoIPEnd);

				// Offsets are 1.0 for colorStart and 0.1 for colorEnd. Stops are ordered by
				// offset, so along the top-left to bottom-right diagonal the brush is solid
				// colorEnd up to 10% and then blends into colorStart at the far corner.
				backgroundGradiant.GradientStops.Add(new GradientStop(colorStart, 1.0));
				backgroundGradiant.GradientStops.Add(new GradientStop(colorEnd, 0.1));
				bdr.Background = backgroundGradiant;
				// Height, corner radius and background change immediately. Only Left and Width are
				// animated.
				this.mainWindow.Height = Convert.ToInt32(SkinSettings.IntAppHeightMax) + 1;
				bdr.CornerRadius = new System.Windows.CornerRadius(Convert.ToInt32(SkinSettings.IntAppCornerRadiusMax));
				double left = this.mainWindow.Left;
				// Mirror of the contract shift: Left moves left by half the width difference. With
				// max 300 and min 100, it moves by 100 so the wider window stays centred.
				double afterLeft = left - (Convert.ToInt32(SkinSettings.IntAppWidthMax) - Convert.ToInt32(SkinSettings.IntAppWidthMin)) / 2;
				DoubleAnimation leftAnimation = new DoubleAnimation();
				leftAnimation.FillBehavior = FillBehavior.Stop;
				leftAnimation.From = left;
				leftAnimation.To = afterLeft;
				leftAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(Convert.ToInt32(SkinSettings.IntAppAnimationSpeedExpand)));
				Storyboard leftStoryBoard = new Storyboard();
				leftStoryBoard.Children.Add(leftAnimation);
				Storyboard.SetTarget(leftAnimation, this.mainWindow);
				Storyboard.SetTargetProperty(leftAnimation, new System.Windows.PropertyPath("(Left)"));
				leftStoryBoard.Completed += delegate (object sender, EventArgs e)
				{
					this.mainWindow.Left = afterLeft;
				};
				leftStoryBoard.Begin();
				DoubleAnimation widthAnimation = new DoubleAnimation();
				widthAnimation.From = Convert.ToInt32(SkinSettings.IntAppWidthMin);
				widthAnimation.To = Convert.ToInt32(SkinSettings.IntAppWidthMax);
				widthAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(Convert.ToInt32(SkinSettings.IntAppAnimationSpeedExpand)));
				Storyboard widthStoryboard = new Storyboard();
				widthStoryboard.Children.Add(widthAnimation);
				Storyboard.SetTarget(widthAnimation, this.mainWindow);
				Storyboard.SetTargetProperty(widthAnimation, new System.Windows.PropertyPath("(Width)"));
				widthStoryboard.Completed += delegate (object sender, EventArgs e)
				{
					// Pins Width at the maximum as the local value once the animation ends.
					this.mainWindow.Width = Convert.ToInt32(SkinSettings.IntAppWidthMax);
					if (SkinClass.AnimationCompleted != null)
					{
						SkinClass.AnimationCompleted(true);
					}
				};
				widthStoryboard.Begin();
			}
			return Convert.ToInt32(SkinSettings.IntAppHeightMax);
		}

		/// <summary>
		/// Widens the window by IntMainColumn5 when signalled and narrows it back when not. For
		/// example, with max width 300 and column 40, it animates 300 to 340 or 340 to 300. Both
		/// directions use the expand duration, and Left is not moved.
		/// </summary>
		public void VoIPNoiseEvent(bool signalled, object unused)
		{
			DoubleAnimation widthAnimation;
			if (signalled)
			{
				widthAnimation = new DoubleAnimation();
				widthAnimation.From = Convert.ToInt32(SkinSettings.IntAppWidthMax);
				widthAnimation.To = Convert.ToInt32(SkinSettings.IntAppWidthMax) + Convert.ToInt32(SkinSettings.IntMainColumn5);
				widthAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(Convert.ToInt32(SkinSettings.IntAppAnimationSpeedExpand)));
			}
			else
			{
				widthAnimation = new DoubleAnimation();
				widthAnimation.From = Convert.ToInt32(SkinSettings.IntAppWidthMax) + Convert.ToInt32(SkinSettings.IntMainColumn5);
				widthAnimation.To = Convert.ToInt32(SkinSettings.IntAppWidthMax);
				widthAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(Convert.ToInt32(SkinSettings.IntAppAnimationSpeedExpand)));
			}
			Storyboard widthStoryboard = new Storyboard();
			widthStoryboard.Children.Add(widthAnimation);
			Storyboard.SetTarget(widthAnimation, this.mainWindow);
			Storyboard.SetTargetProperty(widthAnimation, new System.Windows.PropertyPath("(Width)"));
			widthStoryboard.Completed += delegate (object sender, EventArgs e)
			{
				this.mainWindow.Width = Convert.ToInt32(SkinSettings.IntAppWidthMax);
				if (SkinClass.AnimationCompleted != null)
				{
					// The callback receives the signalled flag, so listeners see true after
					// widening and false after narrowing.
					SkinClass.AnimationCompleted(signalled);
				}
			};
			widthStoryboard.Begin();
		}


	}
}
