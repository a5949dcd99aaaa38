/*
 * Loads the page layout and then fills the month and year pickers with fixed text choices: twelve
 * two-digit months and sixteen years from the current one.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Xamarin.Forms;
using Xamarin.Essentials;
using Acr.UserDialogs;
using BeltaFen.Core.Controls;
using BeltaFen.Core.Views;
using Grid = Xamarin.Forms.Grid;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    public partial class EditCreditCardView : ContentPage
    {
        public EditCreditCardView()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates the month and year pickers this
            // method fills.
            SetupPickers();

            if (DesignMode.IsDesignModeEnabled)
            {

            }
        }

        void SetupPickers()
        {
            var monthitems = new System.Collections.Generic.List<string>() { };
            for (int i = 1; i < 13; i++)
            {
                // The 00 format pads single digits, so 1 becomes 01.
                monthitems.Add(String.Format("{0:00}", i));
            }
            month.ItemsSource = monthitems;
            var yearitems = new System.Collections.Generic.List<string>() { };
            // The upper bound is exclusive, so for current year Y the items run from Y to Y+15.
            for (int i = DateTime.Now.Year; i < 16 + DateTime.Now.Year; i++)
            {
                yearitems.Add(i.ToString());
            }
            year.ItemsSource = yearitems;
        }
    }
}
