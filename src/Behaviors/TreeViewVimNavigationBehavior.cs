/*
 * Adds Vim-style keyboard navigation to a WPF TreeView through an attached bool property that
 * hooks or unhooks the tree's PreviewKeyDown. In that handler, j and k move down and up, h
 * collapses or jumps to the parent, and l expands or jumps to the first child. Shift+G jumps to
 * the last item, and two g presses within 700 ms jump to the first. Each move rebuilds a flat
 * top-to-bottom list of realized, visible item containers and works out the current selection from
 * it. The timestamp of the last g press is static, so every tree using the behavior shares it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace GALMEZA.UI.Wpf.Behaviors;

public static class TreeViewVimNavigationBehavior
{
    public static readonly DependencyProperty IsEnabledProperty =
        DependencyProperty.RegisterAttached(
            "IsEnabled",
            typeof(bool),
            typeof(TreeViewVimNavigationBehavior),
            new PropertyMetadata(false, OnIsEnabledChanged));

    public static void SetIsEnabled(DependencyObject obj, bool value)
    {
        obj.SetValue(IsEnabledProperty, value);
    }

    public static bool GetIsEnabled(DependencyObject obj)
    {
        return (bool)obj.GetValue(IsEnabledProperty);
    }

    private static void OnIsEnabledChanged(
        DependencyObject d,
        DependencyPropertyChangedEventArgs e)
    {
        if (d is not TreeView treeView)
            return;

        // Removing the handler before adding it keeps at most one subscription when true is set
        // repeatedly; setting false only removes it.
        treeView.PreviewKeyDown -= OnPreviewKeyDown;

        if ((bool)e.NewValue)
        {
            treeView.PreviewKeyDown += OnPreviewKeyDown;
        }
    }

    private static void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (sender is not TreeView tree)
            return;

        // Keys typed into a text box that has focus, such as one inside an item, pass through
        // untouched.
        if (Keyboard.FocusedElement is TextBoxBase)
            return;

        // The selection is found only among visible containers, so a selected item inside a
        // collapsed branch gives null here.
        var selected = GetSelectedTreeViewItem(tree);

		switch (e.Key)
        {
            case Key.J:
                Move(tree, selected, 1); // down
                e.Handled = true;
                break;

            case Key.K:
                Move(tree, selected, -1); // up
                e.Handled = true;
                break;

            case Key.H:
                CollapseOrMoveToParent(selected);
                e.Handled = true;
                break;

            case Key.L:
                ExpandOrMoveToChild(selected);
                e.Handled = true;
                break;

            case Key.G:
                if (Keyboard.Modifiers == ModifierKeys.Shift)
                {
                    SelectLast(tree);
                    e.Handled = true;
                    break;
                }

                // A second g within 700 ms of the previous one selects the first item. For
                // example, g at 0 ms and g at 500 ms gives 500 < 700. The timestamp is refreshed
                // on every unshifted g.
                if ((DateTime.Now - _lastG).TotalMilliseconds < 700)
                {
                    SelectFirst(tree);
                }
                _lastG = DateTime.Now;
                e.Handled = true;
                break;
        }
    }

    private static void Move(
        TreeView tree,
        TreeViewItem selected,
        int direction)
    {
        var items = GetVisibleTreeViewItems(tree);

        if (items.Count == 0)
            return;

        // With no selection the index is -1, so j gives 0 and k clamps -2 up to 0; either way the
        // first item is selected.
        int index = selected == null ? -1 : items.IndexOf(selected);
        // Moves stop at the ends instead of wrapping: on the last of 5 items (index 4), j gives 5,
        // which is clamped back to 4.
        int nextIndex = Math.Clamp(index + direction, 0, items.Count - 1);

        Select(items[nextIndex]);
    }

    private static void CollapseOrMoveToParent(TreeViewItem item)
    {
        if (item == null)
            return;

        // An expanded node is collapsed first; only an already collapsed node moves selection to
        // its parent.
        if (item.IsExpanded)
        {
            item.IsExpanded = false;
            return;
        }

        var parent = GetParentTreeViewItem(item);

        if (parent != null)
        {
            Select(parent);
        }
    }

    private static void ExpandOrMoveToChild(TreeViewItem item)
    {
        if (item == null)
            return;

        // A collapsed node with children is only expanded. UpdateLayout generates the child
        // containers so the next l can reach them. Leaves and expanded nodes fall through to
        // selecting the first child.
        if (item.HasItems)
        {
            if (!item.IsExpanded)
            {
                item.IsExpanded = true;
                item.UpdateLayout();
                return;
            }
        }

        var child = GetFirstChild(item);

        if (child != null)
        {
            Select(child);
        }
    }

    private static void SelectFirst(TreeView tree)
    {
        var items = GetVisibleTreeViewItems(tree);

        if (items.Count > 0)
        {
            Select(items[0]);
        }
    }

    private static void SelectLast(TreeView tree)
    {
        var items = GetVisibleTreeViewItems(tree);

        if (items.Count > 0)
        {
            Select(items[^1]);
        }
    }

    /// <summary>
    /// Focus moves keyboard focus to the item, and BringIntoView scrolls it into the visible area.
    /// </summary>
    private static void Select(TreeViewItem item)
    {
        item.IsSelected = true;
        item.Focus();
        item.BringIntoView();
    }

	private static TreeViewItem GetSelectedTreeViewItem(ItemsControl root)
	{
        foreach (var item in GetVisibleTreeViewItems(root))
        {
            if (item.IsSelected)
                return item;
        }

        return null;
    }

	/// <summary>
	/// Builds a depth-first pre-order list (each item, then its expanded descendants), which
	/// matches on-screen order. Indexes whose container is not generated (ContainerFromIndex gives
	/// null) are skipped.
	/// </summary>
	private static List<TreeViewItem> GetVisibleTreeViewItems(
        ItemsControl root)
    {
        var items = new List<TreeViewItem>();

        for (int i = 0; i < root.Items.Count; i++)
        {
            if (root.ItemContainerGenerator.ContainerFromIndex(i) is not TreeViewItem item)
                continue;

            items.Add(item);

            if (item.IsExpanded)
            {
                items.AddRange(GetVisibleTreeViewItems(item));
            }
        }

        return items;
    }

    private static TreeViewItem GetFirstChild(TreeViewItem item)
    {
        if (!item.HasItems)
            return null;

        // Forces layout so the first child's container exists before it is requested.
        item.UpdateLayout();

        return item.ItemContainerGenerator.ContainerFromIndex(0)
            as TreeViewItem;
    }

    /// <summary>
    /// Walks up the visual tree from the item, so the first TreeViewItem ancestor is the enclosing
    /// parent; a top-level item gives null.
    /// </summary>
    private static TreeViewItem GetParentTreeViewItem(
        DependencyObject child)
    {
        DependencyObject parent =
            VisualTreeHelper.GetParent(child);

        while (parent != null)
        {
            if (parent is TreeViewItem item)
                return item;

            parent = VisualTreeHelper.GetParent(parent);
        }

        return null;
    }

	/// <summary>
	/// Static, so one g sequence is tracked across all trees that enable the behavior.
	/// </summary>
	private static DateTime _lastG = DateTime.MinValue;
}
