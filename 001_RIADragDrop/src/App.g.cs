namespace RIADragDrop
{
    public partial class App : System.Windows.Application
    {
        private bool _contentLoaded;

        /// <summary>
        /// Builds the application from App.xaml.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/RIADragDrop;component/App.xaml", System.UriKind.Relative));
        }
    }
}
