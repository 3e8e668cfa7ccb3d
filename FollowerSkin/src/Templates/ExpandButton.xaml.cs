/*
 * A button whose template border is painted with the Resizer image once the button has loaded;
 * FindChild locates the border by name in the applied template.
 */
using FollowerCore;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace FollowerSkin.Templates
{
    /// <summary>
    /// Interaction logic for ExpandButton.xaml
    /// </summary>
    public partial class ExpandButton : Button
    {
        public ExpandButton()
        {
            InitializeComponent();
        }

        private void Button_Loaded(object sender, RoutedEventArgs e)
        {
            // The template's visual tree is only there after loading, so the lookup runs in
            // Loaded; a template without a Border named ButtonBorder makes the background
            // assignment below throw.
            var border = FindChild<Border>(sender as DependencyObject, "ButtonBorder");
            var img = new ImageBrush(new BitmapImage(new System.Uri("pack://application:,,,/FollowerSkin;component/Resources/Resizer.png", System.UriKind.Absolute)));
            // Stretch.None draws the bitmap at its own size instead of filling the border, and
            // nearest-neighbour scaling keeps its pixels sharp whenever it is scaled.
            img.Stretch = Stretch.None;
            RenderOptions.SetBitmapScalingMode(img, BitmapScalingMode.NearestNeighbor);
            border.Background = img;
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
