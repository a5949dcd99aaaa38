/*
 * Describes one settings row whose defaults describe a plain text entry: Standard display, Text
 * type, EditSettingViewModel as the view model type, a question-circle icon, enabled, required and
 * the default keyboard.
 */
using System;
using System.Collections.Generic;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.ViewModels;
using Xamarin.Forms;

namespace BeltaFen.Core.Models
{
    /// <summary>
    /// Derives from BindableObject, but these are plain auto-properties, so changing one after
    /// binding raises no PropertyChanged.
    /// </summary>
    public class SettingsItem : BindableObject
    {
        public string SettingName { get; set; }

        public object Value { get; set; }

        public string Text { get; set; }

        public string Detail { get; set; }

        public SettingDisplayType SettingDisplayType { get; set; } = SettingDisplayType.Standard;

        public SettingType SettingType { get; set; } = SettingType.Text;

        public Type ViewModelToLoad { get; set; } = typeof(EditSettingViewModel);

        public string Icon { get; set; } = "question-circle";

        public bool IsEnabled { get; set; } = true;

        public Keyboard KeyBoard { get; set; } = Keyboard.Default;

        public bool SwitchValue { get; set; }

        public bool Required { get; set; } = true;

        public string Note { get; set; }

        public List<SystemSetting> Values { get; set; }

        /// <summary>
        /// MinValue, MaxValue and RangeValue all start at 0, and nothing here keeps RangeValue
        /// between the other two.
        /// </summary>
        public double MinValue { get; set; }

        public double MaxValue { get; set; }

        public double RangeValue { get; set; }
    }
}
