/*
 * Looks up a view model from the view's type name once the attached AutoWireViewModel property
 * turns true, and resolves it from AppContainer. The get and set accessors serve XAML, and the
 * change callback does the work. Setting false, or setting it on a non-Element, changes nothing.
 */
using System;
using System.Globalization;
using System.Reflection;
using BeltaFen.Core.Bootstrap;
using Xamarin.Forms;

namespace BeltaFen.Core.Utility
{
    /// <summary>
    /// Setting AutoWireViewModel to true on a view gives it its view model as BindingContext:
    /// BeltaFen.Core.Views.XView (or a control XControl) gets BeltaFen.Core.ViewModels.XViewModel,
    /// resolved through AppContainer. A view with no such view model is left as it is.
    /// </summary>
    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutoWireViewModelProperty =
            BindableProperty.CreateAttached("AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), default(bool), propertyChanged: OnAutoWireViewModelChanged);

        public static bool GetAutoWireViewModel(BindableObject bindable)
        {
            return (bool)bindable.GetValue(AutoWireViewModelProperty);
        }

        public static void SetAutoWireViewModel(BindableObject bindable, bool value)
        {
            bindable.SetValue(AutoWireViewModelProperty, value);
        }

        private static void OnAutoWireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as Element;
            if (view == null || !(bool)newValue)
            {
                return;
            }

            var viewType = view.GetType();
            var name = viewType.Name;
            // Only the type's short name is used, and at most one suffix is cut: "LoginView" gives
            // "Login", while "HomePage" keeps its whole name and leads to "HomePageViewModel".
            if (name.EndsWith("View"))
            {
                name = name.Substring(0, name.Length - "View".Length);
            }
            else if (name.EndsWith("Control"))
            {
                name = name.Substring(0, name.Length - "Control".Length);
            }

            var viewModelName = string.Format(CultureInfo.InvariantCulture, "BeltaFen.Core.ViewModels.{0}ViewModel", name);
            // The search covers only the view's own assembly, and gives null rather than throwing
            // when no type has that name.
            var viewModelType = viewType.GetTypeInfo().Assembly.GetType(viewModelName);
            if (viewModelType == null)
            {
                return;
            }

            // Any BindingContext already set is replaced.
            view.BindingContext = AppContainer.Resolve(viewModelType);
        }
    }
}
