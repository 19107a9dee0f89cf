/*
 * Models a selectable configuration group plus a placeholder meaning no group, where validity is
 * decided by name while Equals and GetHashCode use the Id.
 */
using Ac.Mui;

using DallaZo.Common.Model;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model.Configurations
{
    public class ConfigurationGroupItem:DisplayModel
    {
        public ConfigurationGroupItem() { }
        public ConfigurationGroupItem(string id, string name):base(id, name) { }
        public bool IsEqualTo(ConfigurationGroupItem other)
        {
            // Compares by Name, not Id, unlike Equals.
            return this.Name == other.Name;
        }
        public static ConfigurationGroupItem GetNotAssignedItem()
        {
            return new ConfigurationGroupItem(id: "-1", name: Localization.GetString(key: "labelNotAssigned"));
        }
        /// <summary>
        /// Any item whose Name matches the localized not-assigned label counts as invalid, whatever
        /// its Id; e.g. an item ("7", that label) returns false.
        /// </summary>
        public bool IsValidConfigurationGroup()
        {
            return !IsEqualTo(GetNotAssignedItem());
        }
        public override bool Equals(object obj)
        {
            ConfigurationGroupItem config = obj as ConfigurationGroupItem;

            if ((object)config == null) return false;

            // Identity rests on Id alone, matching GetHashCode, so two items with equal Ids but
            // different names are equal.
            return this.Id == config.Id;
        }
        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }
    }
}
