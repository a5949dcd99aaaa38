/*
 * A list cell with its own bindable properties, whose controls bind to those properties with the
 * cell itself as source. The list's item template must therefore set Name, ExpirationDate,
 * DescriptionExtended, IsExpanded and Promotion on the cell; the BindingContext is not read
 * directly. A tap on the button publishes the promotion's code and then moves to the home page
 * through the container's navigation service.
 */
using System;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewCells
{
    /// <summary>
    /// A promotion in the promotions list: its name and expiry, and when expanded its description
    /// and a button that sends its code to the home screen ("UsePromo") and goes there.
    /// </summary>
    public class PromoCell : ViewCell
    {
        /// <summary>
        /// Each property is registered against PromoCell, so the bindings below, which use source:
        /// this, find it on the cell.
        /// </summary>
        public static readonly BindableProperty NameProperty = BindableProperty.Create(nameof(Name), typeof(string), typeof(PromoCell));

        public static readonly BindableProperty DescriptionExtendedProperty = BindableProperty.Create(nameof(DescriptionExtended), typeof(string), typeof(PromoCell));

        public static readonly BindableProperty ExpirationDateProperty = BindableProperty.Create(nameof(ExpirationDate), typeof(DateTime?), typeof(PromoCell));

        /// <summary>
        /// Defaults to false, so a new cell shows only the name and expiry until IsExpanded is set.
        /// </summary>
        public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(PromoCell), false);

        public static readonly BindableProperty PromotionProperty = BindableProperty.Create(nameof(Promotion), typeof(Promotion), typeof(PromoCell));

        public PromoCell()
        {
            var nameLabel = new Label { FontSize = 18, TextColor = Color.Black };
            nameLabel.SetDynamicResource(Label.FontFamilyProperty, "BoldFont");
            nameLabel.SetBinding(Label.TextProperty, new Binding(nameof(Name), source: this));

            var expirationLabel = new Label { FontSize = 12, TextColor = Color.Gray };
            expirationLabel.SetDynamicResource(Label.FontFamilyProperty, "NormalFont");
            expirationLabel.SetBinding(Label.TextProperty, new Binding(nameof(ExpirationDate), stringFormat: "Expires {0:MMMM d, yyyy}", source: this));

            var descriptionLabel = new Label { FontSize = 14, TextColor = Color.Black };
            descriptionLabel.SetDynamicResource(Label.FontFamilyProperty, "NormalFont");
            descriptionLabel.SetBinding(Label.TextProperty, new Binding(nameof(DescriptionExtended), source: this));
            // The description and the button share this IsExpanded binding, so they appear and
            // disappear together.
            descriptionLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(IsExpanded), source: this));

            var useButton = new Button { Text = "Use this promotion", HorizontalOptions = LayoutOptions.End };
            useButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(IsExpanded), source: this));
            useButton.Clicked += UseButton_Clicked;

            View = new StackLayout
            {
                Padding = new Thickness(15, 10),
                Children = { nameLabel, expirationLabel, descriptionLabel, useButton }
            };
        }

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public string DescriptionExtended
        {
            get { return (string)GetValue(DescriptionExtendedProperty); }
            set { SetValue(DescriptionExtendedProperty, value); }
        }

        public DateTime? ExpirationDate
        {
            get { return (DateTime?)GetValue(ExpirationDateProperty); }
            set { SetValue(ExpirationDateProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        public Promotion Promotion
        {
            get { return (Promotion)GetValue(PromotionProperty); }
            set { SetValue(PromotionProperty, value); }
        }

        /// <summary>
        /// An event handler, so it is async void, and the caller does not wait for the navigation
        /// to finish.
        /// </summary>
        private async void UseButton_Clicked(object sender, EventArgs e)
        {
            // Sent with PromoCell as the sender type and string as the argument type, so a
            // subscriber must use Subscribe<PromoCell, string>. The code is null when no Promotion
            // is set. The message goes out before the navigation, so only a subscriber already
            // registered receives it.
            MessagingCenter.Send(this, "UsePromo", Promotion?.Code);
            // The cell takes nothing through its constructor, so the navigation service is
            // resolved from AppContainer on each tap.
            await AppContainer.Resolve<INavigationService>().NavigateToAsync<HomeViewModel>();
        }
    }
}
