/*
 * A navigation page whose layout pass can be switched off by a flag, and whose bar colours are set
 * again each time it appears.
 */
using System;
using BeltaFen.Core.Bootstrap;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BeltaFenNavigationPage : NavigationPage
    {
        public BeltaFenNavigationPage()
        {
            InitializeComponent();
        }

        public BeltaFenNavigationPage(Page root)
            : base(root)
        {
            InitializeComponent();
        }

        /// <summary>
        /// While true, size changes are not passed to the base page, so its children keep their
        /// previous layout.
        /// </summary>
        public Boolean IgnoreLayoutChange { get; set; }

        protected override void OnSizeAllocated(double width, double height)
        {
            if (!IgnoreLayoutChange)
            {
                base.OnSizeAllocated(width, height);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // These are set on every appearance, so they replace any bar colours changed since the
            // page last appeared.
            this.BarTextColor = Color.Black;
            this.BackgroundColor = Color.Transparent;
            this.BarBackgroundColor = Color.FromHex("#1b335f");
        }
    }
}
