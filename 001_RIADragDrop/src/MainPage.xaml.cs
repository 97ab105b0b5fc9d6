/*
 * Moves users into the subscriber list by drag and drop: dropping a row from UserGrid onto
 * SubscribersGrid adds a new Subscriber named after that user to the subscribers view, and the
 * drag side then removes the user from the users view. Neither change reaches the server until one
 * of the two buttons submits its data source.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;

namespace RIADragDrop
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();

            // Only the drop side creates the subscriber and only the drag side removes the user,
            // so both handlers must stay registered for the drag to act as a move rather than a
            // copy.
            RadDragAndDropManager.AddDropInfoHandler(SubscribersGrid, OnSubscribersGridDropInfo);
            RadDragAndDropManager.AddDragInfoHandler(UserGrid, OnUserDragInfo);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            UsersData.SubmitChanges();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.SubscribersData.SubmitChanges();
        }

        public void OnSubscribersGridDropInfo(object sender, DragDropEventArgs e)
        {
            if (e.Options.Status == DragStatus.DropComplete)
            {
                // The payload must be a User entity from the users grid; the cast throws for any
                // other type.
                RIADragDrop.Web.User draggedUser = (RIADragDrop.Web.User)e.Options.Payload;

                RIADragDrop.Web.Subscriber subscriberToAdd = new RIADragDrop.Web.Subscriber();
                subscriberToAdd.Name = draggedUser.UserName;

                RadGridView subscribersGrid = e.Options.Destination as RadGridView;
                if (subscribersGrid != null)
                {
                    // If the destination is not a RadGridView bound to a DomainDataSourceView, the
                    // new subscriber is dropped without being added anywhere.
                    DomainDataSourceView subscribersView = subscribersGrid.ItemsSource as DomainDataSourceView;

                    if (subscribersView != null)
                    {
                        subscribersView.Add(subscriberToAdd);
                    }
                }
            }
        }

        public void OnUserDragInfo(object sender, DragDropEventArgs e)
        {
            // DragComplete can also fire on a drag that ended outside the subscriber grid, so the
            // user is removed only when the drop reached it.
            if (e.Options.Status == DragStatus.DragComplete && e.Options.Destination == SubscribersGrid)
            {
                RadGridView userGrid = sender as RadGridView;

                // The removal stays pending in the users data source until Button_Click calls
                // UsersData.SubmitChanges.
                DomainDataSourceView usersView = userGrid.ItemsSource as DomainDataSourceView;
                usersView.Remove(e.Options.Payload);
            }
        }
    }
}
