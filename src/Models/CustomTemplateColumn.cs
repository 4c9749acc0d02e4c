/*
 * Supplies a data grid template column whose cells show one named property of the row instead of
 * the whole row item. Both the display and editing elements come from the base template, then
 * their content is rebound to the path in ColumnName, so the template content sees that property's
 * value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GALMEZA.UI.Wpf.Models
{
    /// <summary>
    /// Description: CustomTemplateColum is a DataGridTemplateColumn which has a ColumnName
    /// https://stackoverflow.com/questions/3850563/programmatic-datagrid-datagridtemplatecolumn
    /// </summary>
    public class CustomTemplateColumn : DataGridTemplateColumn
    {
        #region -------------------- CONSTRUCTORS --------------------

        public CustomTemplateColumn()
        {
        }

        #endregion
        #region -------------------- FIELDS/PROPERTIES --------------------

        /// <summary>
        /// Binding path resolved against the row item; set it before cells are generated, because
        /// each element builds its binding from it when created.
        /// </summary>
        public string ColumnName { get; set; }

        #endregion
        #region -------------------- METHODS --------------------

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            // The cast expects the base template column to produce a ContentPresenter.
            var contentPresenter = (ContentPresenter)base.GenerateElement(cell, dataItem);

            BindingOperations.SetBinding(contentPresenter, ContentPresenter.ContentProperty,
                new Binding(ColumnName));

            return contentPresenter;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // Editing elements get the same binding, so editing and display show the same
            // property.
            var contentPresenter = (ContentPresenter)base.GenerateEditingElement(cell, dataItem);

            BindingOperations.SetBinding(contentPresenter, ContentPresenter.ContentProperty,
                new Binding(ColumnName));

            return contentPresenter;
        }

        #endregion
    }
}
