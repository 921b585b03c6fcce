// Stand-in for the Silverlight 3 elements that the pages use, the Toolkit's DataForm and the browser
// page: each element writes itself as text, and a script given to Eval is written to the console.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace System.Windows
{
    public class UIElement
    {
        public string Name { get; set; }

        internal virtual void Write(TextWriter writer, string indent)
        {
            writer.WriteLine(indent + this.GetType().Name + " " + this.Name);
        }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }
}

namespace System.Windows.Controls
{
    public class UserControl : UIElement
    {
        public UIElement Content { get; set; }

        internal override void Write(TextWriter writer, string indent)
        {
            base.Write(writer, indent);
            this.Content?.Write(writer, indent + "  ");
        }
    }

    public class StackPanel : UIElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();

        internal override void Write(TextWriter writer, string indent)
        {
            base.Write(writer, indent);
            this.Children.ForEach(child => child.Write(writer, indent + "  "));
        }
    }

    public class Button : UIElement
    {
        public event RoutedEventHandler Click;

        internal void OnClick()
        {
            this.Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class DataForm : UIElement
    {
        public IEnumerable ItemsSource { get; set; }

        public DataFormMode Mode { get; set; }

        internal override void Write(TextWriter writer, string indent)
        {
            writer.WriteLine(indent + "DataForm " + this.Name + " (" + this.Mode + ")");
            foreach (object item in this.ItemsSource)
            {
                writer.WriteLine(indent + "  " + string.Join(", ", item.GetType().GetProperties().Where(property => property.IsDefined(typeof(DataMemberAttribute))).Select(property => property.Name + "=" + property.GetValue(item))));
            }
        }
    }

    public enum DataFormMode
    {
        ReadOnly,
        Edit
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static readonly HtmlWindow Window = new HtmlWindow();
    }

    public sealed class HtmlWindow
    {
        public object Eval(string code)
        {
            // Unlike Silverlight's HtmlWindow.Eval, which runs the script in the browser page and
            // returns its result, this stub writes the script to the console and returns null.
            Console.WriteLine(code);
            return null;
        }
    }
}

namespace System.Windows.Ink
{
    internal sealed class Stroke
    {
    }
}

namespace System.Windows.Media.Animation
{
    internal sealed class Storyboard
    {
    }
}
