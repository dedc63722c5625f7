// Stand-in for the Silverlight runtime and its browser host: the application model, the few elements
// that the views use, a XAML reader for LoadComponent, the dispatcher, the HTML bridge (script goes to
// standard error, the page's error console), and the launcher that runs an application and prints its
// screen as text. Layout and drawing are not done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Xml.Linq;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows.Controls")]
[assembly: InternalsVisibleTo("Tests")]

namespace System.Windows {
    public class Application {
        public Application() {
            Current = this;
            Resources = new ResourceDictionary();
            ApplicationLifetimeObjects = new List<object>();
        }

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public ResourceDictionary Resources { get; private set; }
        public IList ApplicationLifetimeObjects { get; private set; }
        public event EventHandler<StartupEventArgs> Startup = delegate { };
        public event EventHandler Exit = delegate { };
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException = delegate { };

        public static void LoadComponent(object component, Uri resourceLocator) {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == parts[0]);
            // The XAML is read from a manifest resource named by the path after ";component/",
            // whereas Silverlight finds it among the assembly's compiled resources.
            using (Stream stream = assembly.GetManifestResourceStream(parts[1])) {
                new XamlReader((component as FrameworkElement ?? new FrameworkElement()).Names).Read(XElement.Load(stream), component);
            }
        }

        internal void Run() {
            Startup(this, new StartupEventArgs());
            Deployment.Current.Dispatcher.Run();
            // Exit is raised as soon as the dispatcher's queue is empty, whereas in Silverlight it
            // comes only when the plug-in is unloaded.
            Exit(this, EventArgs.Empty);
        }

        internal bool Report(Exception exception) {
            ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
            UnhandledException(this, args);
            return args.Handled;
        }
    }

    public class StartupEventArgs : EventArgs {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs {
        public Exception ExceptionObject { get; internal set; }
        public bool Handled { get; set; }
    }

    public sealed class Deployment {
        public static readonly Deployment Current = new Deployment();
        public readonly Dispatcher Dispatcher = new Dispatcher();
        // Given to the launcher.
        internal Uri SiteOfOrigin;
    }

    public class ResourceDictionary : Dictionary<object, object> {
    }

    public class UIElement {
    }

    public class FrameworkElement : UIElement {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
        private readonly ResourceDictionary resources = new ResourceDictionary();

        public string Name { get; set; }
        public ResourceDictionary Resources { get { return resources; } }
        internal virtual string Details { get { return ""; } }
        internal virtual IEnumerable Parts { get { return new object[0]; } }

        public object FindName(string name) {
            object element;
            Names.TryGetValue(name, out element);
            return element;
        }

        public override string ToString() {
            string text = (GetType().Name + " " + Name).TrimEnd() + Details;
            foreach (object part in Parts) {
                text += "\n  " + part.ToString().Replace("\n", "\n  ");
            }
            return text;
        }
    }

    public static class Launcher {
        // The host's part: runs the application of the assembly named first, at the site of origin given
        // second, and prints its screen.
        public static void Main(string[] args) {
            Deployment.Current.SiteOfOrigin = new Uri(args[1]);
            Application application = (Application)Activator.CreateInstance(Assembly.Load(args[0]).GetTypes().First(t => t.IsSubclassOf(typeof(Application))));
            application.Run();
            Console.WriteLine(application.RootVisual);
        }
    }
}

namespace System.Windows.Controls {
    [ContentProperty("Content")]
    public class ContentControl : FrameworkElement {
        public object Content { get; set; }
        internal override IEnumerable Parts { get { return Content == null ? new object[0] : new[] { Content }; } }
    }

    public class UserControl : ContentControl {
    }

    [ContentProperty("Children")]
    public class Grid : FrameworkElement {
        public Grid() {
            Children = new List<UIElement>();
            ColumnDefinitions = new List<ColumnDefinition>();
        }

        public List<UIElement> Children { get; private set; }
        public List<ColumnDefinition> ColumnDefinitions { get; private set; }
        internal override IEnumerable Parts { get { return Children; } }

        // Layout is not done here, so the column is not kept.
        public static void SetColumn(UIElement element, int value) {
        }
    }

    public class ColumnDefinition {
        /// <summary>
        /// Width is a plain string here, kept as written and never checked; in Silverlight it is a
        /// GridLength.
        /// </summary>
        public string Width { get; set; }
    }
}

namespace System.Windows.Threading {
    public sealed class Dispatcher {
        private readonly Queue<Action> queue = new Queue<Action>();

        public void BeginInvoke(Action action) {
            // Actions only queue here and run in order once Run starts, after Startup; in
            // Silverlight BeginInvoke returns a DispatcherOperation and the action runs on the UI
            // thread's message loop.
            queue.Enqueue(action);
        }

        // An exception not handled by Application.UnhandledException stops the host.
        internal void Run() {
            while (queue.Count > 0) {
                try {
                    queue.Dequeue()();
                }
                catch (Exception exception) {
                    if (!Application.Current.Report(exception)) {
                        throw;
                    }
                }
            }
        }
    }
}

namespace System.Windows.Browser {
    public static class HtmlPage {
        public static HtmlWindow Window { get { return new HtmlWindow(); } }
    }

    public sealed class HtmlWindow {
        public object Eval(string code) {
            Console.Error.WriteLine(code);
            // Always null here, while Silverlight returns the script's result.
            return null;
        }
    }
}

namespace System.Windows.Markup {
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class XmlnsDefinitionAttribute : Attribute {
        public XmlnsDefinitionAttribute(string xmlNamespace, string clrNamespace) {
            XmlNamespace = xmlNamespace;
            ClrNamespace = clrNamespace;
        }

        public string XmlNamespace { get; private set; }
        public string ClrNamespace { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute {
        public ContentPropertyAttribute(string name) {
            Name = name;
        }

        public string Name { get; private set; }
    }

    // Reads a view: an element makes an object of the type its namespace maps to, an attribute sets a
    // property ({StaticResource} found in the resources of the enclosing elements, then the
    // application's), and property elements and content fill a property, a dictionary (by x:Key) or a list.
    internal sealed class XamlReader {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private readonly Stack<object> parents = new Stack<object>();
        private readonly Dictionary<string, object> names;

        internal XamlReader(Dictionary<string, object> names) {
            this.names = names;
        }

        internal object Read(XElement element, object instance) {
            instance = instance ?? Activator.CreateInstance(TypeOf(element.Name));
            parents.Push(instance);
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != X + "Class" && a.Name != X + "Key")) {
                string name = attribute.Name == X + "Name" ? "Name" : attribute.Name.LocalName;
                object value = attribute.Value.StartsWith("{StaticResource ") ? Resource(attribute.Value.Substring(16).TrimEnd('}')) : attribute.Value;
                if (name == "Name") {
                    names[attribute.Value] = instance;
                }
                string[] owner = name.Split('.');
                if (owner.Length == 2) {
                    MethodInfo setter = TypeOf(element.GetDefaultNamespace() + owner[0]).GetMethod("Set" + owner[1]);
                    setter.Invoke(null, new[] { instance, Convert(value, setter.GetParameters()[1].ParameterType) });
                } else {
                    PropertyInfo property = instance.GetType().GetProperty(name);
                    property.SetValue(instance, Convert(value, property.PropertyType), null);
                }
            }
            foreach (XElement child in element.Elements()) {
                string[] parts = child.Name.LocalName.Split('.');
                if (parts.Length == 2) {
                    foreach (XElement item in child.Elements()) {
                        Add(instance, parts[1], item);
                    }
                } else {
                    Add(instance, ((ContentPropertyAttribute)Attribute.GetCustomAttribute(instance.GetType(), typeof(ContentPropertyAttribute))).Name, child);
                }
            }
            parents.Pop();
            return instance;
        }

        private void Add(object instance, string propertyName, XElement element) {
            PropertyInfo property = instance.GetType().GetProperty(propertyName);
            object current = property.GetValue(instance, null);
            object value = Read(element, null);
            if (current is IDictionary) {
                ((IDictionary)current).Add(element.Attribute(X + "Key").Value, value);
            } else if (current is IList) {
                ((IList)current).Add(value);
            } else {
                property.SetValue(instance, value, null);
            }
        }

        private object Resource(string key) {
            foreach (FrameworkElement parent in parents.OfType<FrameworkElement>().Where(p => p.Resources.ContainsKey(key))) {
                return parent.Resources[key];
            }
            return Application.Current.Resources[key];
        }

        private static object Convert(object value, Type type) {
            return value is string ? TypeDescriptor.GetConverter(type).ConvertFromInvariantString((string)value) : value;
        }

        private static Type TypeOf(XName name) {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            IEnumerable<string> namespaces = assemblies.SelectMany(a => a.GetCustomAttributes(typeof(XmlnsDefinitionAttribute), false).Cast<XmlnsDefinitionAttribute>())
                .Where(d => d.XmlNamespace == name.NamespaceName).Select(d => d.ClrNamespace)
                .Concat(new[] { name.NamespaceName.Replace("clr-namespace:", "").Split(';')[0] });
            Type type = (from a in assemblies from n in namespaces select a.GetType(n + "." + name.LocalName)).FirstOrDefault(t => t != null);
            if (type == null) {
                throw new InvalidOperationException("No type for the element " + name);
            }
            return type;
        }
    }
}

// Namespaces that the generated code names in its using lines.
namespace System.Windows.Ink {
    internal static class UsedByGeneratedCode {
    }
}

namespace System.Windows.Media.Animation {
    internal static class UsedByGeneratedCode {
    }
}
