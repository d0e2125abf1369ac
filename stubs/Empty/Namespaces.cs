// Stand-ins for the localization plug-ins SmartLocalization and DynamicText: the scripts import
// their namespaces but use nothing of them.
namespace SmartLocalization { }
namespace DynamicText { }
