// Stand-in for MAUI (Microsoft.Maui.Controls): DataTemplate and ViewCell.
namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// Makes the content shown for each item of a list.
    /// </summary>
    public class DataTemplate
    {
        readonly Func<object> m_loadTemplate;

        /// <summary>Initializes a template that calls <paramref name="loadTemplate"/> for each item.</summary>
        public DataTemplate(Func<object> loadTemplate)
        {
            m_loadTemplate = loadTemplate ?? throw new ArgumentNullException(nameof(loadTemplate));
        }

        /// <summary>Creates a new content (a view or a cell).</summary>
        public object CreateContent() => m_loadTemplate();
    }

    /// <summary>
    /// A list cell that shows a view.
    /// </summary>
    public class ViewCell : Element
    {
        /// <summary>Gets or sets the view.</summary>
        public View? View { get; set; }
    }
}
