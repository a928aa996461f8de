using System.Globalization;
using System.Windows;

namespace Pritebex.Toolkit
{
    /// <summary>
    /// The culture that the resources are loaded for, and the flow direction it is shown in.
    /// </summary>
    public interface IResourceLoader
    {
        CultureInfo CurrentCulture { get; set; }

        FlowDirection FlowDirection { get; }
    }
}
