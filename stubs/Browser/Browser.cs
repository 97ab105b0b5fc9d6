// Stand-in for the Silverlight plug-in in its page: starts RIADragDrop.App against the web host, prints
// the screen after every gesture, and reads the gestures typed on standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;

namespace System.Windows
{
    public static class Browser
    {
        /// <summary>
        /// Browser &lt;base address of the web host&gt;, then the gestures: drag &lt;grid&gt; &lt;row&gt; &lt;element&gt;,
        /// edit &lt;grid&gt; &lt;row&gt; &lt;column&gt; &lt;value&gt;, click &lt;button content&gt;, quit.
        /// </summary>
        public static void Main(string[] args)
        {
            var app = (Application)Assembly.Load("RIADragDrop").CreateInstance("RIADragDrop.App");
            app.Host.Source = new Uri(new Uri(args[0]), "ClientBin/RIADragDrop.xap");
            Run(app, app.OnStartup);
            string gesture;
            while ((gesture = Console.ReadLine()) != null && gesture != "quit")
            {
                string[] words = gesture.Split(new[] { ' ' }, 5);
                Run(app, () => Perform(app.RootVisual, words));
            }
            app.OnExit();
        }

        /// <summary>
        /// Runs the gesture and then the dispatcher queue; an exception goes to
        /// Application.UnhandledException, and ends the program when that leaves it unhandled.
        /// </summary>
        private static void Run(Application app, Action gesture)
        {
            Dispatcher dispatcher = Deployment.Current.Dispatcher;
            dispatcher.BeginInvoke(gesture);
            for (Action next = dispatcher.Next(); next != null; next = dispatcher.Next())
            {
                try
                {
                    next();
                }
                catch (Exception e) when (app.OnUnhandledException(e))
                {
                }
            }
            foreach (FrameworkElement element in Elements(app.RootVisual))
            {
                var grid = element as RadGridView;
                if (grid != null)
                {
                    Console.WriteLine(grid.Name + ":");
                    grid.Rows.Select((row, i) => "  " + i + ": " + grid.RowText(row.Item)).ToList().ForEach(Console.WriteLine);
                }
                if (element is Button)
                {
                    Console.WriteLine("[" + ((Button)element).Content + "]");
                }
            }
        }

        private static void Perform(FrameworkElement page, string[] words)
        {
            switch (words[0])
            {
                case "drag":
                    var source = (RadGridView)page.FindName(words[1]);
                    RadDragAndDropManager.Drag(source, source.Rows[int.Parse(words[2])], page.FindName(words[3]) as FrameworkElement);
                    break;
                case "edit":
                    ((RadGridView)page.FindName(words[1])).Edit(int.Parse(words[2]), words[3], words.Length > 4 ? words[4] : "");
                    break;
                case "click":
                    Elements(page).OfType<Button>().First(b => (string)b.Content == string.Join(" ", words.Skip(1))).OnClick();
                    break;
            }
        }

        private static IEnumerable<FrameworkElement> Elements(FrameworkElement element)
        {
            return new[] { element }.Concat(element.LogicalChildren.SelectMany(Elements));
        }
    }
}
