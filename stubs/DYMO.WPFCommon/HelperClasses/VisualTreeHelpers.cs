// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): searches of the WPF visual tree.
using System.Windows;
using System.Windows.Media;

namespace DYMO.WPFCommon.HelperClasses
{
    /// <summary>
    /// Finds ancestors and descendants in the visual tree, by type or by element name.
    /// </summary>
    public static class VisualTreeHelpers
    {
        /// <summary>
        /// Nearest ancestor of type T, or null. The start element itself is not tested.
        /// </summary>
        public static T FindVisualParent<T>(this DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = GetParent(child);
            while (parent != null)
            {
                T found = parent as T;
                if (found != null)
                {
                    return found;
                }
                parent = GetParent(parent);
            }
            return null;
        }

        /// <summary>
        /// Nearest ancestor whose Name is the given name, or null.
        /// </summary>
        public static FrameworkElement FindVisualParent(this DependencyObject child, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            DependencyObject parent = GetParent(child);
            while (parent != null)
            {
                FrameworkElement element = parent as FrameworkElement;
                if (element != null && element.Name == name)
                {
                    return element;
                }
                parent = GetParent(parent);
            }
            return null;
        }

        /// <summary>
        /// First descendant of type T, depth first, or null.
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T ?? FindVisualChild<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// First descendant of type T whose Name is the given name, depth first, or null.
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject parent, string name) where T : FrameworkElement
        {
            if (parent == null)
            {
                return null;
            }
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T typed = child as T;
                if (typed != null && typed.Name == name)
                {
                    return typed;
                }
                T found = FindVisualChild<T>(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The part of element that is visible inside ancestor, in ancestor's coordinates: its
        /// bounds clipped by the clipping elements between the two. Rect.Empty when none of it shows or
        /// ancestor is not an ancestor.
        /// </summary>
        public static Rect GetVisibleRect(this FrameworkElement element, FrameworkElement ancestor)
        {
            if (element == null || ancestor == null || !ancestor.IsAncestorOf(element))
            {
                return Rect.Empty;
            }
            Rect visible = element.TransformToAncestor(ancestor).TransformBounds(new Rect(0, 0, element.ActualWidth, element.ActualHeight));
            DependencyObject parent = GetParent(element);
            while (parent != null && visible != Rect.Empty)
            {
                FrameworkElement clip = parent as FrameworkElement;
                // Only elements that clip their children (and the ancestor itself) cut the rect.
                if (clip != null && (clip == ancestor || clip.ClipToBounds || clip is System.Windows.Controls.ScrollContentPresenter))
                {
                    Rect clipBounds = clip == ancestor
                        ? new Rect(0, 0, clip.ActualWidth, clip.ActualHeight)
                        : clip.TransformToAncestor(ancestor).TransformBounds(new Rect(0, 0, clip.ActualWidth, clip.ActualHeight));
                    visible.Intersect(clipBounds);
                }
                if (parent == ancestor)
                {
                    break;
                }
                parent = GetParent(parent);
            }
            return visible;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            if (element == null)
            {
                return null;
            }
            // Content elements (e.g. a Run) are not visuals; their logical parent leads back into
            // the visual tree.
            if (element is Visual || element is System.Windows.Media.Media3D.Visual3D)
            {
                return VisualTreeHelper.GetParent(element);
            }
            return LogicalTreeHelper.GetParent(element);
        }
    }
}
