// Stand-in for the Silverlight 3 runtime's application model (System.Windows): Application and its
// events, the XAML loader, the dispatcher, and the plug-in that creates the application, raises its
// events, sends an exception that escapes app code to UnhandledException and shows the root visual.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public event StartupEventHandler Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        internal void OnStartup()
        {
            this.Startup?.Invoke(this, new StartupEventArgs());
        }

        internal void OnExit()
        {
            this.Exit?.Invoke(this, EventArgs.Empty);
        }

        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            this.UnhandledException?.Invoke(this, e);
        }

        /// <summary>
        /// Builds the tree of the component's XAML, sets the field of each x:Name and hooks each Click.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            // Unlike Silverlight's XAML loader, this stub reads only the Name and Click
            // attributes, builds content only for a UserControl and adds children only to a
            // StackPanel; any other attribute is skipped.
            XElement root = XElement.Load(component.GetType().Assembly.GetManifestResourceStream(resourceLocator.OriginalString));
            if (component is UserControl)
            {
                ((UserControl)component).Content = Build(component, root.Elements().Single());
            }
        }

        private static UIElement Build(object component, XElement element)
        {
            string ns = element.Name.NamespaceName;
            UIElement built = (UIElement)Activator.CreateInstance(Type.GetType((ns.StartsWith("clr-namespace:") ? ns.Substring(14).Split(';')[0] : "System.Windows.Controls") + "." + element.Name.LocalName));
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.Name.LocalName == "Name")
                {
                    built.Name = attribute.Value;
                    component.GetType().GetField(built.Name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, built);
                }
                else if (attribute.Name == "Click")
                {
                    ((Button)built).Click += (RoutedEventHandler)Delegate.CreateDelegate(typeof(RoutedEventHandler), component, attribute.Value);
                }
            }
            foreach (XElement child in element.Elements())
            {
                ((StackPanel)built).Children.Add(Build(component, child));
            }
            return built;
        }
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public sealed class StartupEventArgs : EventArgs
    {
    }

    public sealed class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }

        public bool Handled { get; set; }
    }

    public sealed class Deployment
    {
        public static readonly Deployment Current = new Deployment();

        public readonly Dispatcher Dispatcher = new Dispatcher();
    }

    public sealed class Dispatcher
    {
        internal readonly Queue<Action> Queue = new Queue<Action>();

        /// <summary>
        /// Here the action is only queued, and it runs when Plugin.Invoke drains the queue after
        /// the app code in progress, not on a UI thread as in Silverlight.
        /// </summary>
        public void BeginInvoke(Action action)
        {
            this.Queue.Enqueue(action);
        }
    }

    public sealed class Plugin
    {
        public Application Application { get; private set; }

        public static Plugin Start()
        {
            Plugin plugin = new Plugin { Application = (Application)Activator.CreateInstance(typeof(Plugin).Assembly.GetTypes().Single(type => type.IsSubclassOf(typeof(Application)))) };
            plugin.Invoke(plugin.Application.OnStartup);
            return plugin;
        }

        public void Click(Button button)
        {
            this.Invoke(button.OnClick);
        }

        /// <summary>
        /// Runs app code, then what it queued; an escaping exception goes to UnhandledException.
        /// </summary>
        private void Invoke(Action action)
        {
            Queue<Action> queue = Deployment.Current.Dispatcher.Queue;
            queue.Enqueue(action);
            while (queue.Count > 0)
            {
                try
                {
                    queue.Dequeue()();
                }
                catch (Exception exception)
                {
                    ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
                    this.Application.OnUnhandledException(e);
                    if (!e.Handled)
                    {
                        throw;
                    }
                }
            }
        }

        public static void Main()
        {
            Plugin plugin = Start();
            plugin.Application.RootVisual?.Write(Console.Out, "");
            plugin.Invoke(plugin.Application.OnExit);
        }
    }
}
