/*
 * Chooses a cell template for each settings list item by its display type, so Detail, Standard and
 * Switch items each get their own cell and anything else gets no template.
 */
using Xamarin.Forms;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewCells;

namespace BeltaFen.Core
{
    public class SettingsDataTemplaySelector : DataTemplateSelector
    {
        private DataTemplate standardTemplate;
        private DataTemplate detailTemplate;
        private DataTemplate switchTemplate;

        /// <summary>
        /// The three templates are built once, and every call returns one of these same instances.
        /// </summary>
        public SettingsDataTemplaySelector()
        {
            this.standardTemplate = new DataTemplate(typeof(StandardDataCell));
            this.detailTemplate = new DataTemplate(typeof(DetailDataCell));
            this.switchTemplate = new DataTemplate(typeof(SwitchDataCell));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var settingItem = item as SettingsItem; 

            // Items that are not a SettingsItem, including null, get no template.
            if (settingItem == null)
            {
                return null;
            }

            switch (settingItem.SettingDisplayType)
            {
                case SettingDisplayType.Detail:
                    return detailTemplate;
                case SettingDisplayType.Standard:
                    return standardTemplate;
                case SettingDisplayType.Switch:
                    return switchTemplate;
                // A display type outside the three known values also yields null.
                default: return null;
            }
        }
    }
}
