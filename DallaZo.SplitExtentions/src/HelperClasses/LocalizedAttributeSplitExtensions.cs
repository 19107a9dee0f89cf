/*
 * Description attribute whose text is built on each read by passing a key and fallback to
 * Localization, then wrapping the result in a prefix and postfix.
 */
using Ac.Mui;
using System.ComponentModel;

namespace DallaZo.SplitExtentions.HelperClasses {
  public class LocalizedAttributeSplitExtensions : DescriptionAttribute {
    private string _defaultValue;
    private string _postfix;
    private string _prefix;
    public LocalizedAttributeSplitExtensions(string displayNameKey, string defaultValue, string prefix, string postfix) : base(displayNameKey) {
      _defaultValue = defaultValue;
      _prefix = prefix;
      _postfix = postfix;
    }
    /// <summary>
    /// Empty prefix and postfix leave the text as the lookup result alone.
    /// </summary>
    public LocalizedAttributeSplitExtensions(string displayNameKey, string defaultValue) : this(displayNameKey, defaultValue, "", "") {
    }
    /// <summary>
    /// DescriptionValue holds the key given to the base constructor.
    /// </summary>
    public override string Description => _prefix + Localization.GetString(DescriptionValue, _defaultValue) + _postfix;
  }
}
