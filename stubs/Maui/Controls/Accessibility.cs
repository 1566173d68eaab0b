// Stand-in for MAUI (Microsoft.Maui.Controls): ToolTipProperties, SemanticProperties and AutomationProperties (attached properties).
namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// The tooltip attached to a view.
    /// </summary>
    public static class ToolTipProperties
    {
        /// <summary>Attached property holding the tooltip text.</summary>
        public static readonly BindableProperty TextProperty = BindableProperty.CreateAttached("Text", typeof(object), typeof(ToolTipProperties), null);

        /// <summary>Sets the tooltip.</summary>
        public static void SetText(BindableObject bindable, object? value) => bindable.SetValue(TextProperty, value);
    }

    /// <summary>
    /// What a screen reader says about a view.
    /// </summary>
    public static class SemanticProperties
    {
        /// <summary>Attached property holding the description.</summary>
        public static readonly BindableProperty DescriptionProperty = BindableProperty.CreateAttached("Description", typeof(string), typeof(SemanticProperties), null);

        /// <summary>Attached property holding the hint.</summary>
        public static readonly BindableProperty HintProperty = BindableProperty.CreateAttached("Hint", typeof(string), typeof(SemanticProperties), null);

        /// <summary>Attached property holding the heading level.</summary>
        public static readonly BindableProperty HeadingLevelProperty = BindableProperty.CreateAttached("HeadingLevel", typeof(SemanticHeadingLevel), typeof(SemanticProperties), SemanticHeadingLevel.None);

        /// <summary>Sets the description.</summary>
        public static void SetDescription(BindableObject bindable, string? value) => bindable.SetValue(DescriptionProperty, value);

        /// <summary>Sets the hint.</summary>
        public static void SetHint(BindableObject bindable, string? value) => bindable.SetValue(HintProperty, value);

        /// <summary>Sets the heading level.</summary>
        public static void SetHeadingLevel(BindableObject bindable, SemanticHeadingLevel value) => bindable.SetValue(HeadingLevelProperty, value);
    }

    /// <summary>
    /// Accessibility settings of a view.
    /// </summary>
    public static class AutomationProperties
    {
        /// <summary>Attached property saying whether the view is in the accessibility tree.</summary>
        public static readonly BindableProperty IsInAccessibleTreeProperty = BindableProperty.CreateAttached("IsInAccessibleTree", typeof(bool?), typeof(AutomationProperties), null);

        /// <summary>Sets whether the view is in the accessibility tree.</summary>
        public static void SetIsInAccessibleTree(BindableObject bindable, bool? value) => bindable.SetValue(IsInAccessibleTreeProperty, value);
    }
}
