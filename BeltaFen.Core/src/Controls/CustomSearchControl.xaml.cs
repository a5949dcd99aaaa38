/*
 * Expands a tapped base button into a row of four icon buttons with captions, and collapses that
 * row again. Each GroupN_Clicked passes its group index, the tapped button's color, an icon and
 * caption table and the tapped button's x offset to BuildSearchGroup. BuildSearchGroup adds the
 * new stacks to the layout that holds BaseButtons and animates them out. Close_Clicked is wired
 * only to the close row; it slides the stacks back, fades BaseButtons in and removes the stacks.
 * baseButtonLocation carries the x offset from the expand step to the collapse step.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Controls
{
    public partial class CustomSearchControl : ContentView
    {
        /// <summary>
        /// X offset of the base button that opened the current row, and the point Close_Clicked
        /// slides the stacks back to.
        /// </summary>
        int baseButtonLocation;
        public CustomSearchControl()
        {
            InitializeComponent();
        }

        void Group1_Clicked(object sender, EventArgs e)
        {
            Button btn = sender as Button;

            // Each row holds icon text, then a caption. The close row sits at the group's own
            // index (0 here) and has an empty caption.
            string[,] buttonLines = new string[,] {{"times",""},{"utensils",
                "Restaurants"},{"pizza-slice","Fast Food"},{"coffee","Coffee Shops"}};

            BuildSearchGroup(0, btn.BackgroundColor, buttonLines, 0);
        }

        void Group2_Clicked(object sender, EventArgs e)
        {
            Button btn = sender as Button;

            string[,] buttonLines = new string[,] {{"tshirt","Clothes"},{"times",
                ""},{"shopping-cart","Groceries"},{"gifts","Gift Shops"}};

            BuildSearchGroup(1, btn.BackgroundColor, buttonLines, 95);
        }

        void Group3_Clicked(object sender, EventArgs e)
        {
            Button btn = sender as Button;

            string[,] buttonLines = new string[,] {{"hiking","Recreation"},{"film",
                "Movies"},{"times",""},{"gas-pump","Nightlife"}};

            BuildSearchGroup(2, btn.BackgroundColor, buttonLines, 190);
        }

        void Group4_Clicked(object sender, EventArgs e)
        {
            Button btn = sender as Button;

            string[,] buttonLines = new string[,] {{"bed","Hotel"},{"dollar-sign",
                "Banks & ATMs"},{"gas-pump","Gas Stationt"},{"times",""}};

            BuildSearchGroup(3, btn.BackgroundColor, buttonLines, 285);
        }

        void BuildSearchGroup(int group, Color color, string[,] buttonLines, int location)
        {
            AbsoluteLayout parent = BaseButtons.Parent as AbsoluteLayout;

            Animation anim = new Animation();

            // Every stack starts on the tapped base button and slides out to its own slot, so the
            // row at the group's index (the close button) stays where the tapped button was.
            for (int i = 0; i < buttonLines.GetLength(0); i++)
            {
                var button = new Button
                {
                    WidthRequest = 80,
                    HeightRequest = 80,
                    BackgroundColor = color,
                    FontFamily = (string)Application.Current.Resources["FontAwesomeSolid"],
                    Text = buttonLines[i, 0],
                    TextColor = Color.White
                };
                // Only the row whose index equals the group gets the close handler. In each table
                // shown, that is the "times" row with the empty caption.
                if (i == group)
                {
                    button.Clicked += Close_Clicked;
                }

                var caption = new Label
                {
                    Text = buttonLines[i, 1],
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Opacity = 0
                };

                var stack = new StackLayout();
                stack.Children.Add(button);
                stack.Children.Add(caption);
                AbsoluteLayout.SetLayoutBounds(stack, new Rectangle(location, 0, 80, 120));
                parent.Children.Add(stack);

                // Example: Group3 passes group 2 and location 190, so four stacks start at 190 and
                // slide to 0, 95, 190 and 285, and the close row stays put.
                double targetLocation = i * 95;

                anim.Add(0, 0.5, new Animation(
                    (v) => AbsoluteLayout.SetLayoutBounds(stack, new Rectangle(v, 0, 80, 120)),
                    location, targetLocation, Easing.CubicInOut));

                anim.Add(0.5, 1, new Animation(
                    (v) => caption.Opacity = v,
                    0, 1, Easing.CubicInOut));
            }

            // BaseButtons fade out during the first quarter, the stacks slide during the first
            // half and the captions fade in during the second half.
            anim.Add(0, 0.25, new Animation(
                (v) => BaseButtons.Opacity = v,
                1, 0, Easing.CubicInOut));

            // Steps every 16 ms over 250 ms; the ranges above are fractions of that length.
            anim.Commit(this, "Animations", 16, 250);

            baseButtonLocation = location;
        }

        void Close_Clicked(object sender, EventArgs e)
        {

            // The button's parent is its stack, and the stack's parent is the layout
            // BuildSearchGroup added it to.
            AbsoluteLayout parent = (sender as Button).Parent.Parent as AbsoluteLayout;

            Animation anim = new Animation();

            int childCount = parent.Children.Count - 1;

            // Counts down to 1 and leaves child 0 of the layout alone; the added stacks come after
            // it.
            for (int i = childCount; i > 0; i--)
            {
                var stack = parent.Children[i] as StackLayout;

                Rectangle bounds = AbsoluteLayout.GetLayoutBounds(stack);

                double currentLocation = bounds.X;

                anim.Add(0, 0.5, new Animation(
                    (v) => AbsoluteLayout.SetLayoutBounds(stack, new Rectangle(v, 0, 80, 120)),
                    currentLocation, baseButtonLocation, Easing.CubicInOut));

                anim.Add(0, 0.25, new Animation(
                    (v) => stack.Children[1].Opacity = v,
                    1, 0, Easing.CubicInOut));
            }

            anim.Add(0.5, 1, new Animation(
                (v) => BaseButtons.Opacity = v,
                0, 1, Easing.CubicInOut));

            // Removal waits for the finished callback, so the stacks stay visible while they slide
            // back. It walks from the end, so the lower indices stay valid as children are
            // removed.
            anim.Commit(this, "Animations", 16, 250, null, (v, x) =>
            {
                for (int i = childCount; i > 0; i--)
                {
                    parent.Children.RemoveAt(i);
                }
            });

            // Each Animation copied its start and end values when it was built, so this reset does
            // not change the slide-back that is already running.
            baseButtonLocation = 0;
        }
    }
}
