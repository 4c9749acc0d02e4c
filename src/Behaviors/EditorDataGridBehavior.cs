using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using GALMEZA.UI.Wpf.Models;

namespace GALMEZA.UI.Wpf.Behaviors
{
    using CommonModels = GALMEZA.CommonModels.Editor;

    public class EditorDataGridBehavior : Behavior<DataGrid>
    {
        #region Data Template Names
        /// <summary>
        /// Resource keys for the cell and editing templates. Each key must resolve through
        /// FindResource from the grid when columns are generated, or generation throws. The bool
        /// type has only a display template.
        /// </summary>
        const string EditorBoolItemCellTemplateName = "EditorBoolItemDataTemplate";

        const string EditorStringItemCellTemplateName = "EditorStringItemDataTemplate";
        const string EditorStringItemCellEditingTemplateName = "EditorStringItemEditingDataTemplate";

        const string EditorKeyItemCellTemplateName = "EditorKeyItemDataTemplate";
        const string EditorKeyItemCellEditingTemplateName = "EditorKeyItemEditingDataTemplate";

        const string EditorPathItemCellTemplateName = "EditorPathItemDataTemplate";
        const string EditorPathItemCellEditingTemplateName = "EditorPathItemEditingDataTemplate";

        const string EditorUnsignedItemCellTemplateName = "EditorUnsignedItemDataTemplate";
        const string EditorUnsignedItemCellEditingTemplateName = "EditorUnsignedItemEditingDataTemplate";

        const string EditorSignedItemCellTemplateName = "EditorSignedItemDataTemplate";
        const string EditorSignedItemCellEditingTemplateName = "EditorSignedItemEditingDataTemplate";

        const string EditorDoubleItemCellTemplateName = "EditorDoubleItemDataTemplate";
        const string EditorDoubleItemCellEditingTemplateName = "EditorDoubleItemEditingDataTemplate";

        const string EditorMessageItemCellTemplateName = "EditorMessageItemDataTemplate";
        const string EditorMessageItemCellEditingTemplateName = "EditorMessageItemEditingDataTemplate";

        const string EditorHexItemCellTemplateName = "EditorHexItemDataTemplate";
        const string EditorHexItemCellEditingTemplateName = "EditorHexItemEditingDataTemplate";
        #endregion

        protected override void OnAttached()
        {
            base.OnAttached();
            // Only columns generated after attaching are affected; columns the grid already built
            // are left as they are.
            AssociatedObject.AutoGeneratingColumn += GeneratingColumns;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // Unsubscribing stops the grid from calling back into a detached behavior when it
            // regenerates columns.
            AssociatedObject.AutoGeneratingColumn -= GeneratingColumns;
        }

        void GeneratingColumns(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            // The comparison is by exact type, so a subclass of an editor item type is not matched
            // and keeps its default column.
            if (e.PropertyType == typeof(CommonModels.EditorHexItem))
            {
                e.Column = CreateCustomColumn(e.PropertyName,
                                              EditorHexItemCellTemplateName,
                                              EditorHexItemCellEditingTemplateName);
            }
            else if (e.PropertyType == typeof(CommonModels.EditorBoolItem))
            {
                // No editing template is set and the column is read-only, so the grid never enters
                // edit mode for bool cells.
                e.Column = CreateCustomColumn(e.PropertyName,
                                              EditorBoolItemCellTemplateName,
                                              null,
                                              true);
            }
            else if (e.PropertyType == typeof(CommonModels.EditorPathItem))
            {
                e.Column = CreateCustomColumn(e.PropertyName,
                                              EditorPathItemCellTemplateName,
                                              EditorPathItemCellEditingTemplateName);
            }
            else if (e.PropertyType == typeof(CommonModels.EditorMessageItem))
            {
                e.Column = CreateCustomColumn(e.PropertyName,
                                              EditorMessageItemCellTemplateName,
                                              EditorMessageItemCellEditingTemplateName);
            }
            else if (e.PropertyType == typeof(CommonModels.EditorKeyItem))
            {
                // Key and string columns keep the read-only flag the grid computed for its default
                // column. The other types use the default false, so they are always editable.
                e.Column = CreateCustomColumn(e.PropertyName,
                                              EditorKeyItemCellTemplateName,
                                              EditorKeyItemCellEditingTemplateName,
                                              e.Column.IsReadOnly);
            }
            else if (e.PropertyType == typeof(CommonModels.EditorStringItem))
            {
                e.Column = CreateCustomColumn(e.PropertyName,
                                              EditorStringItemCellTemplateName,
                                              EditorStringItemCellEditingTemplateName,
                                              e.Column.IsReadOnly);
            }
            else if (e.PropertyType == typeof(CommonModels.EditorUnsignedItem))
            {
                e.Column = CreateCustomColumn(e.PropertyName,
                                              EditorUnsignedItemCellTemplateName,
                                              EditorUnsignedItemCellEditingTemplateName);
            }
            else if (e.PropertyType == typeof(CommonModels.EditorSignedItem))
            {
                e.Column = CreateCustomColumn(e.PropertyName,
                                              EditorSignedItemCellTemplateName,
                                              EditorSignedItemCellEditingTemplateName);
            }
            else if (e.PropertyType == typeof(CommonModels.EditorDoubleItem))
            {
                e.Column = CreateCustomColumn(e.PropertyName,
                                              EditorDoubleItemCellTemplateName,
                                              EditorDoubleItemCellEditingTemplateName);
            }
        }

        /// <summary>
        /// Creates a custom column for the current AssociatedObject.
        /// This column contains data templates for cell and cell editing, and an adjusted column name.
        /// </summary>
        CustomTemplateColumn CreateCustomColumn(string header,
                                                string cellTemplateName,
                                                string cellEditingTemplateName,
                                                bool isReadOnly = false)
        {
            // The property name becomes the header, the column name and the sort path. For
            // example, a property "Address" gives a column headed "Address" that sorts by that
            // property.
            var column = new CustomTemplateColumn { ColumnName = header, Header = header };

            // The `as` cast yields null for a resource that is not a DataTemplate, while a missing
            // key throws from FindResource.
            column.CellTemplate = AssociatedObject.FindResource(cellTemplateName) as System.Windows.DataTemplate;
            column.IsReadOnly = isReadOnly;
            column.SortMemberPath = header;

            // A null or empty editing name skips the lookup and leaves CellEditingTemplate unset.
            if (!string.IsNullOrEmpty(cellEditingTemplateName))
            {
                column.CellEditingTemplate = AssociatedObject.FindResource(cellEditingTemplateName) as System.Windows.DataTemplate;
            }

            return column;
        }
    }
}
