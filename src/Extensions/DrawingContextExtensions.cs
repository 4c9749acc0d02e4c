/*
 * Draws a text label on a rounded, margin-padded background box placed next to a point. The text
 * wraps within maxWidth and maxHeight. GetTextOriginPoint chooses the side of the point where the
 * label fits inside limits, unless centering is requested per axis.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace GALMEZA.UI.Wpf.Extensions;

public static class DrawingContextExtensions
{
    public static void DrawTextExtended(
        this DrawingContext drawingContext,
        Rect limits,
        Point center,
        Pen pen,
        string text,
        Brush textBrush,
        Brush backgroundBrush,
        int textSize = 32,
        int maxWidth = 350,
        int maxHeight = 300,
        string font = "SegoeUI",
        bool centerTextX = false,
        bool centerTextY = false,
        Point? offset = null,
        int textMargin = 0
    )
    {
        if (drawingContext is null)
        {
            throw new ArgumentNullException(nameof(drawingContext));
        }

        // The 32 here is replaced by SetFontSize below. The final argument, 96, is pixelsPerDip.
        FormattedText formattedText = new(
            text,
            CultureInfo.GetCultureInfo(CultureInfo.CurrentCulture.Name),
            FlowDirection.LeftToRight,
            new Typeface(font),
            32,
            textBrush,
            96)
        {
            MaxTextWidth = maxWidth,
            MaxTextHeight = maxHeight
        };

        // Treats textSize as points and converts to device-independent units by 96/72; for
        // example, 12 gives 16.
        formattedText.SetFontSize(textSize * (1 / 0.75), 0, formattedText.Text.Length);

        Point textOrigin = GetTextOriginPoint(
            limits,
            center,
            centerTextX,
            centerTextY,
            formattedText.Width,
            formattedText.Height,
            offset
        );

        // The box grows by textMargin on every side of the text and has a corner radius of 10.
        drawingContext.DrawRoundedRectangle(
            backgroundBrush,
            pen,
            new Rect(
                textOrigin.X - textMargin,
                textOrigin.Y - textMargin,
                formattedText.Width + textMargin * 2,
                formattedText.Height + textMargin * 2
            ),
            10,
            10
        );
        drawingContext.DrawText(formattedText, textOrigin);
    }

    private static Point GetTextOriginPoint(
        Rect limits,
        Point center,
        bool centerTextX,
        bool centerTextY,
        double textWidth,
        double textHeight,
        Point? offsetParam = null
    )
    {
        Point textOrigin = new();
        Point offset = offsetParam ?? new Point(0, 0);

        // Center text -> RIGHT (X axis)
        if (centerTextX)
        {
            textOrigin.X = center.X - textWidth / 2;
        }
        else
        {
            // Prefers placing the text to the right of the point. Example: center.X 100, width 50,
            // offset 10, limits.Right 150 gives 160 > 150, so the next branch tries the left side:
            // 100 − 50 − 10 = 40.
            if (center.X + textWidth + offset.X <= limits.Right)
            {
                textOrigin.X = center.X + offset.X;
            }
            else if (center.X - textWidth - offset.X > limits.Left)
            {
                textOrigin.X = center.X - textWidth - offset.X;
            }
            else
            {
                // When the text fits on neither side, it is centered on the point horizontally.
                textOrigin.X = center.X - textWidth / 2;
            }
        }

        // Center text -> BOTTOM (Y axis)
        if (centerTextY)
        {
            textOrigin.Y = center.Y - textHeight / 2;
        }
        else
        {
            // Vertically it prefers placing the text above the point, then below it, and otherwise
            // starts exactly at center.Y.
            if (center.Y - textHeight - offset.Y >= limits.Top)
            {
                textOrigin.Y = center.Y - textHeight - offset.Y;
            }
            else if (center.Y + offset.Y < limits.Bottom)
            {
                textOrigin.Y = center.Y + offset.Y;
            }
            else
            {
                textOrigin.Y = center.Y;
            }
        }

        return textOrigin;
    }
}
