/*
 * Chooses an editor template for a parameter value, checking in a fixed order: parity limits
 * first, then whether the value has a data source, then the parameter's DataType.
 */
using System.Windows;
using System.Windows.Controls;

using GALMEZA.CommonModels;
using GALMEZA.CommonModels.Interfaces;

namespace GALMEZA.UI.Wpf.TemplateSelectors;

public class ParameterTemplateSelector : DataTemplateSelector {
    public override DataTemplate? SelectTemplate(object item, DependencyObject container) {
        // Both conditions must hold: the item is an IParamValue and its ParameterKey is an
        // IParameter; otherwise the base selector decides.
        if (item is not IParamValue parameter || parameter.ParameterKey is not IParameter param) {
            return base.SelectTemplate(item, container);
        }

        // Parity wins over everything else, even a DataId or Color type; this is the only branch
        // that falls back to the base selector when its template is unset.
        if (param.Parity is ParityType.RedTopLeftLimit or ParityType.RedBottomRightLimit) {
            return this.ParityTemplate ?? base.SelectTemplate(item, container);
        }

        var type = param.DataType;
        var dataSourceId = parameter.DataId;

        // A non-null DataId overrides DataType except for Color: an INTEGER parameter with a
        // DataId gets DataSourceTemplate, while a Color one with a DataId still gets
        // ColorTemplate.
        if (dataSourceId != null) {
            // Build a data source dynamically-> Will typically have a list of items
            return type == DataType.Color ? this.ColorTemplate : this.DataSourceTemplate;
        }

        // Use a particular template based on the parameter type
        return type switch {
            DataType.INTEGER => this.IntegerTemplate,
            DataType.DOUBLE => this.DoubleTemplate,
            DataType.BYTE => this.ByteTemplate,
            DataType.BOOL => this.BoolTemplate,
            DataType.UINT => this.UIntegerTemplate,
            DataType.PATH => this.PathTemplate,
            DataType.HEX => this.HexTemplate,
            DataType.ENUM => this.EnumTemplate,
            DataType.DataSource => this.DataSourceTemplate,
            DataType.Custom => this.CustomTemplate,
            DataType.VSTEPROBOTRESULTS => this.VstepResultTemplate,
            DataType.Color => this.ColorTemplate,
            DataType.STRING => this.StringTemplate,
            DataType.TABLE => this.StringTemplate,
            DataType.HueLimits => this.HueLimitsTemplate,
            _ => this.StringTemplate,
        };
    }

    #region Data Templates
    public DataTemplate? BoolTemplate {
        get;
        set;
    }

    public DataTemplate? ByteTemplate {
        get;
        set;
    }

    public DataTemplate? DataSourceTemplate {
        get;
        set;
    }

    public DataTemplate? DoubleTemplate {
        get;
        set;
    }

    public DataTemplate? IntegerTemplate {
        get;
        set;
    }

    public DataTemplate? UIntegerTemplate {
        get;
        set;
    }

    public DataTemplate? StringTemplate {
        get;
        set;
    }

    public DataTemplate? PathTemplate {
        get;
        set;
    }

    public DataTemplate? HexTemplate {
        get;
        set;
    }

    public DataTemplate? EnumTemplate {
        get;
        set;
    }

    public DataTemplate? ParityTemplate {
        get;
        set;
    }

    public DataTemplate? CustomTemplate {
        get;
        set;
    }

    public DataTemplate? VstepResultTemplate {
        get;
        set;
    }

    public DataTemplate? ColorTemplate {
        get;
        set;
    }

    public DataTemplate? HueLimitsTemplate {
        get;
        set;
    }
    #endregion
}
