// Stand-in for the Silverlight runtime: the System.Windows, .Controls, .Threading and .Browser types the
// client calls, and the XAML loading behind Application.LoadComponent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Xml.Linq;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows.Controls")]
[assembly: InternalsVisibleTo("Browser")]

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
            this.ApplicationLifetimeObjects = new List<object>();
            this.Host = new SilverlightHost();
        }

        public static Application Current { get; private set; }

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public FrameworkElement RootVisual { get; set; }

        public IList ApplicationLifetimeObjects { get; private set; }

        public SilverlightHost Host { get; private set; }

        /// <summary>
        /// Builds the component from the XAML resource "/Assembly;component/Name.xaml".
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            using (Stream stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
            {
                new XamlLoader(component).Load(XElement.Load(stream));
            }
        }

        internal void OnStartup()
        {
            this.Startup?.Invoke(this, new StartupEventArgs());
        }

        internal void OnExit()
        {
            this.Exit?.Invoke(this, EventArgs.Empty);
        }

        internal bool OnUnhandledException(Exception exception)
        {
            var args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
            this.UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }

    public sealed class SilverlightHost
    {
        public Uri Source { get; internal set; }
    }

    public sealed class StartupEventArgs : EventArgs
    {
    }

    public sealed class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }

    public sealed class Deployment
    {
        private static readonly Deployment current = new Deployment();

        public static Deployment Current
        {
            get { return current; }
        }

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class DependencyObject
    {
        /// <summary>
        /// Values are kept by string key, with no DependencyProperty behind them and no public
        /// GetValue or SetValue, unlike Silverlight, where DependencyObject stores values through
        /// DependencyProperty objects.
        /// </summary>
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        internal T Get<T>(string key)
        {
            object value;
            return this.Values.TryGetValue(key, out value) ? (T)value : default(T);
        }
    }

    /// <summary>
    /// An attached property, set through its owner's static Set method.
    /// </summary>
    public sealed class DependencyProperty
    {
        private readonly Type ownerType;
        private readonly string name;

        internal DependencyProperty(Type ownerType, string name)
        {
            this.ownerType = ownerType;
            this.name = name;
        }

        internal void SetValue(DependencyObject target, object value)
        {
            MethodInfo set = this.ownerType.GetMethod("Set" + this.name);
            set.Invoke(null, new[] { target, value is string ? Convert.ChangeType(value, set.GetParameters()[1].ParameterType, CultureInfo.InvariantCulture) : value });
        }
    }

    public class FrameworkElement : DependencyObject
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public string Name { get; set; }

        internal virtual IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return Enumerable.Empty<FrameworkElement>(); }
        }

        public object FindName(string name)
        {
            object element;
            // Only the element that XAML was loaded into has names, so FindName on any other
            // element gives null here, unlike Silverlight, which searches the element's namescope.
            this.Names.TryGetValue(name, out element);
            return element;
        }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    [ContentProperty("Setters")]
    public sealed class Style
    {
        public Type TargetType { get; set; }

        public List<Setter> Setters { get; } = new List<Setter>();

        internal void Apply(DependencyObject target)
        {
            // TargetType is not checked here, unlike Silverlight, which throws when a style's
            // TargetType does not match the element.
            this.Setters.ForEach(s => s.Property.SetValue(target, s.Value));
        }
    }

    public sealed class Setter
    {
        public DependencyProperty Property { get; set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// Builds the object tree a XAML document describes into its root component: element types through
    /// their xmlns, attributes, property elements, content, attached properties, event handlers of the
    /// component, x:Name, and {Binding Path, ElementName=...}.
    /// </summary>
    internal sealed class XamlLoader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private readonly object root;
        private readonly Dictionary<string, object> names;
        private readonly List<Action> bindings = new List<Action>();

        public XamlLoader(object root)
        {
            this.root = root;
            this.names = root is FrameworkElement ? ((FrameworkElement)root).Names : new Dictionary<string, object>();
        }

        public void Load(XElement element)
        {
            this.Build(element, this.root);
            this.bindings.ForEach(b => b());
        }

        private object Build(XElement element, object instance)
        {
            Type type = instance != null ? instance.GetType() : ResolveType(element.Name);
            instance = instance ?? Activator.CreateInstance(type);
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = attribute.Name.LocalName, value = attribute.Value;
                EventInfo handler = type.GetEvent(name);
                // An attribute that names no event, property or attached property and holds no
                // binding is skipped here, unlike Silverlight's XAML parser, which throws.
                PropertyInfo property = type.GetProperty(name);
                if (attribute.Name == X + "Name")
                {
                    ((FrameworkElement)instance).Name = value;
                    this.names[value] = instance;
                }
                else if (name.Contains("."))
                {
                    Attached(attribute.Name.Namespace == XNamespace.None ? element.GetDefaultNamespace() + name : attribute.Name).SetValue((DependencyObject)instance, value);
                }
                else if (handler != null)
                {
                    handler.AddEventHandler(instance, Delegate.CreateDelegate(handler.EventHandlerType, this.root, value));
                }
                else if (value.StartsWith("{Binding "))
                {
                    string[] parts = value.Substring(9, value.Length - 10).Split(',');
                    string path = parts[0].Trim(), elementName = parts[1].Split('=')[1].Trim();
                    object target = instance;
                    // The value is read once, after the whole tree is built, and never updated,
                    // unlike a Silverlight Binding, which can follow later changes of its source.
                    this.bindings.Add(() => property.SetValue(target, this.names[elementName].GetType().GetProperty(path).GetValue(this.names[elementName], null), null));
                }
                else if (property != null)
                {
                    property.SetValue(instance, Convert(element, value, property.PropertyType), null);
                }
            }
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains("."))
                {
                    PropertyInfo property = type.GetProperty(name.Substring(name.IndexOf('.') + 1));
                    foreach (XElement value in child.Elements())
                    {
                        Add(instance, property, this.Build(value, null));
                    }
                }
                else
                {
                    var content = (ContentPropertyAttribute)Attribute.GetCustomAttribute(type, typeof(ContentPropertyAttribute));
                    Add(instance, type.GetProperty(content.Name), this.Build(child, null));
                }
            }
            return instance;
        }

        private static void Add(object instance, PropertyInfo property, object value)
        {
            var list = property.GetValue(instance, null) as IList;
            if (list != null)
            {
                list.Add(value);
            }
            else
            {
                property.SetValue(instance, value, null);
            }
        }

        private static object Convert(XElement element, string value, Type type)
        {
            if (type == typeof(Type) || type == typeof(DependencyProperty))
            {
                int colon = value.IndexOf(':');
                XName name = (colon < 0 ? element.GetDefaultNamespace() : element.GetNamespaceOfPrefix(value.Substring(0, colon))) + value.Substring(colon + 1);
                return type == typeof(Type) ? ResolveType(name) : (object)Attached(name);
            }
            return type == typeof(object) ? value : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static DependencyProperty Attached(XName name)
        {
            string[] parts = name.LocalName.Split('.');
            return new DependencyProperty(ResolveType(name.Namespace + parts[0]), parts[1]);
        }

        /// <summary>
        /// clr-namespace:NS maps to NS in any loaded assembly; other URIs through XmlnsDefinitionAttribute.
        /// </summary>
        private static Type ResolveType(XName name)
        {
            string uri = name.NamespaceName;
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            IEnumerable<string> clrNamespaces = uri.StartsWith("clr-namespace:") ? new[] { uri.Substring(14).Split(';')[0] }
                : assemblies.SelectMany(a => a.GetCustomAttributes(typeof(XmlnsDefinitionAttribute), false).Cast<XmlnsDefinitionAttribute>()).Where(d => d.XmlNamespace == uri).Select(d => d.ClrNamespace);
            return (from clrNamespace in clrNamespaces.ToList()
                    from assembly in assemblies
                    let type = assembly.GetType(clrNamespace + "." + name.LocalName)
                    where type != null
                    select type).First();
        }
    }
}

namespace System.Windows.Controls
{
    [ContentProperty("Content")]
    public class UserControl : FrameworkElement
    {
        public FrameworkElement Content { get; set; }

        internal override IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return new[] { this.Content }; }
        }
    }

    [ContentProperty("Children")]
    public class Grid : FrameworkElement
    {
        /// <summary>
        /// Background and RowDefinition.Height are plain strings in this stub, where Silverlight
        /// uses a Brush and a GridLength.
        /// </summary>
        public string Background { get; set; }

        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();

        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();

        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();

        internal override IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return this.Children; }
        }

        public static void SetRow(FrameworkElement element, int value)
        {
            // Only stored; nothing lays elements out here, unlike Silverlight.
            element.Values["Grid.Row"] = value;
        }

        public static void SetColumn(FrameworkElement element, int value)
        {
            element.Values["Grid.Column"] = value;
        }
    }

    public sealed class RowDefinition
    {
        public string Height { get; set; }
    }

    public sealed class ColumnDefinition
    {
    }

    public class Button : FrameworkElement
    {
        public object Content { get; set; }

        public event RoutedEventHandler Click;

        internal void OnClick()
        {
            this.Click?.Invoke(this, new RoutedEventArgs());
        }
    }
}

namespace System.Windows.Threading
{
    /// <summary>
    /// Queues work for the UI thread; the host runs the queue.
    /// </summary>
    public sealed class Dispatcher
    {
        private readonly Queue<Action> queue = new Queue<Action>();

        public void BeginInvoke(Action action)
        {
            // Returns nothing and runs only when the host drains the queue, unlike Silverlight,
            // whose BeginInvoke returns a DispatcherOperation.
            this.queue.Enqueue(action);
        }

        internal Action Next()
        {
            return this.queue.Count > 0 ? this.queue.Dequeue() : null;
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    /// <summary>
    /// Stands in for the page's script: the script it is given goes to standard error.
    /// </summary>
    public sealed class HtmlWindow
    {
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            // Returns null whatever the script yields, unlike Silverlight's HtmlWindow.Eval, which
            // returns the script's result.
            return null;
        }
    }
}
