/*
 * Code-behind for a user control that only loads its XAML-defined content and adds no logic of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace TEE2010SLShowcase
{
    public partial class ItemSample : UserControl
    {
        public ItemSample()
        {
            InitializeComponent();
        }

    }
}
