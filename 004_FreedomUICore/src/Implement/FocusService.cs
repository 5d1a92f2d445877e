/*
 * Moves keyboard focus to a named control in the main window after a delay. Each method waits,
 * searches the window's visual tree with UIChildFinder.FindChild by name and exact type, and
 * focuses the match only if it is enabled. The ListView variant also selects and scrolls to an
 * item. The methods are async void, so callers cannot await them and get no signal of success; an
 * unmatched name simply does nothing.
 */
using Freedom.UICore.Interface;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Freedom.UICore.Implement
{
    public class FocusService : IFocusService
    {
        public async void SetTextboxFocus(string textboxName)
        {
            // The wait runs before the search, so controls added to the tree during those 300 ms
            // can still be found.
            await Task.Delay(300);

            if (UIChildFinder.FindChild(Application.Current.MainWindow, textboxName, typeof(TextBox)) is TextBox textbox &&
                textbox.IsEnabled)
                if (Dispatcher.CurrentDispatcher.CheckAccess())
                {
                    textbox.Focus();
                }
                else
                {
                    await Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => textbox.Focus()));
                }
        }


        public async void SetListViewFocus(string controlName, int delayTime = 300, int selectedIndex = 0)
        {
            await Task.Delay(delayTime);
            if (UIChildFinder.FindChild(Application.Current.MainWindow, controlName, typeof(ListView)) is ListView listView &&
                listView.IsEnabled)
                if (Dispatcher.CurrentDispatcher.CheckAccess())
                {
                    listView.Focus();
                    if (listView.Items.Count > 0)
                    {
                        // selectedIndex must be below Items.Count; only an empty list is guarded,
                        // and a larger index makes Items[selectedIndex] throw.
                        listView.SelectedItem = listView.Items[selectedIndex];
                        (listView as ListBox)?.ScrollIntoView(listView.SelectedItem);
                        // ContainerFromItem returns null when no container has been generated for
                        // the item, for instance under virtualisation, hence the null-conditional
                        // Focus.
                        var listViewItem = (ListViewItem)listView.ItemContainerGenerator
                            .ContainerFromItem(listView.Items[selectedIndex]);
                        listViewItem?.Focus();
                    }
                }
                else
                {
                    // This branch focuses the list only, without selecting or scrolling to an
                    // item.
                    await Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => listView.Focus()));
                }
        }
        public async void SetListboxFocus(string controlName)
        {
            await Task.Delay(300);
            if (UIChildFinder.FindChild(Application.Current.MainWindow, controlName, typeof(ListBox)) is ListBox listbox &&
                listbox.IsEnabled)
            {
                listbox.Focus();
                if (Dispatcher.CurrentDispatcher.CheckAccess())
                {
                    listbox.Focus();
                }
                else
                {
                    await Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => listbox.Focus()));
                }
            }
        }



        /// <summary>
        /// A call with only a name binds to this overload, because C# prefers the candidate that
        /// needs no default argument, so the delay here is fixed at 300 ms.
        /// </summary>
        public async void SetFocusControl<T>(string controlName) where T : class
        {
            await Task.Delay(300);
            // The control is searched for by typeof(T) but used as a FrameworkElement; a match of
            // any other kind fails the pattern and nothing happens.
            if (UIChildFinder.FindChild(Application.Current.MainWindow, controlName, typeof(T)) is FrameworkElement uiControl &&
                uiControl.IsEnabled)
            {
                uiControl.Focus();
                if (Dispatcher.CurrentDispatcher.CheckAccess())
                {
                    uiControl.Focus();
                }
                else
                {
                    await Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => uiControl.Focus()));
                }
            }
        }

        /// <summary>
        /// Reached only when a delay is passed explicitly; a delay of 0 still awaits Task.Delay,
        /// which then completes at once.
        /// </summary>
        public async void SetFocusControl<T>(string controlName, int delayTime = 0) where T : class
        {
            await Task.Delay(delayTime);
            if (UIChildFinder.FindChild(Application.Current.MainWindow, controlName, typeof(T)) is FrameworkElement uiControl &&
                uiControl.IsEnabled)
            {
                uiControl.Focus();
                if (Dispatcher.CurrentDispatcher.CheckAccess())
                {
                    uiControl.Focus();
                }
                else
                {
                    await Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => uiControl.Focus()));
                }
            }
        }
    }
    /// <summary>
    /// Searches depth first, in child order, through the visual tree only, so elements reachable
    /// solely through the logical tree are never visited.
    /// </summary>
    public static class UIChildFinder
    {
        /// <summary>
        ///     Finds a Child of a given item in the visual tree.
        /// </summary>
        /// <param name="reference">A parent of the queried item.</param>
        /// <param name="childName">x:Name or Name of child. </param>
        /// <param name="childType">The type of the child we are looking for.</param>
        /// <returns>The first child item that matches the submitted type parameter.
        ///     If not matching item can be found,
        ///     null is being returned.</returns>
        public static DependencyObject FindChild(this DependencyObject reference, string childName, Type childType)
        {
            // Stays null when reference is null, has no children or holds no match.
            DependencyObject foundChild = null;
            if (reference != null)
            {
                var childrenCount = VisualTreeHelper.GetChildrenCount(reference);
                for (var i = 0; i < childrenCount; i++)
                {
                    var child = VisualTreeHelper.GetChild(reference, i);
                    // The type test is exact, not an is check: searching for ListBox passes over a
                    // ListView even though ListView derives from ListBox, and descends into it
                    // instead. With an empty or null name, the first element of exactly the
                    // requested type is returned.
                    if (child.GetType() != childType)
                    {
                        // recursively drill down the tree
                        foundChild = FindChild(child, childName, childType);
                        if (foundChild != null) break;
                    }
                    else if (!string.IsNullOrEmpty(childName))
                    {
                        if (child is FrameworkElement frameworkElement && frameworkElement.Name == childName)
                        {
                            // if the child's name is of the request name
                            foundChild = child;
                            break;
                        }

                        // the sought control may lie inside one of the same type with another name
                        foundChild = FindChild(child, childName, childType);
                        if (foundChild != null) break;
                    }
                    else
                    {
                        // child element found.
                        foundChild = child;
                        break;
                    }
                }
            }

            return foundChild;
        }
    }
}
