namespace RIADragDrop
{
    public partial class MainPage : System.Windows.Controls.UserControl
    {
        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.DomainDataSource UsersData;
        internal System.Windows.Controls.DomainDataSource SubscribersData;
        internal Telerik.Windows.Controls.RadGridView UserGrid;
        internal Telerik.Windows.Controls.RadGridView SubscribersGrid;
        private bool _contentLoaded;

        /// <summary>
        /// Builds the page from MainPage.xaml and takes its named elements.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/RIADragDrop;component/MainPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.UsersData = ((System.Windows.Controls.DomainDataSource)(this.FindName("UsersData")));
            this.SubscribersData = ((System.Windows.Controls.DomainDataSource)(this.FindName("SubscribersData")));
            this.UserGrid = ((Telerik.Windows.Controls.RadGridView)(this.FindName("UserGrid")));
            this.SubscribersGrid = ((Telerik.Windows.Controls.RadGridView)(this.FindName("SubscribersGrid")));
        }
    }
}
