using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace GarriVia
{
    /// <summary>
    /// Scales fonts, absolute table rows and columns, grid rows and columns, and the window size
    /// from values captured on the first Apply. Every call starts from those base values, so
    /// repeated calls never compound.
    /// </summary>
    internal sealed class AccessibleFormScaler
    {
        private readonly Form form;
        private readonly Dictionary<Control, float> baseFontSizes = new Dictionary<Control, float>();
        private readonly Dictionary<RowStyle, float> baseRowHeights = new Dictionary<RowStyle, float>();
        private readonly Dictionary<ColumnStyle, float> baseColumnWidths = new Dictionary<ColumnStyle, float>();
        private readonly Dictionary<DataGridView, int> baseRowHeightsByGrid = new Dictionary<DataGridView, int>();
        private readonly Dictionary<DataGridViewRow, int> baseGridRowHeights = new Dictionary<DataGridViewRow, int>();
        private readonly Dictionary<DataGridViewColumn, (int width, int minimumWidth)> baseColumnSizes = new Dictionary<DataGridViewColumn, (int, int)>();
        private readonly Dictionary<DataGridViewCellStyle, (FontFamily family, float size, FontStyle style)> baseCellStyleFonts = new Dictionary<DataGridViewCellStyle, (FontFamily, float, FontStyle)>();
        private Size baseClientSize;
        private bool captured;

        internal AccessibleFormScaler(Form form)
        {
            this.form = form;
        }

        /// <summary>
        /// The level is clamped to 10..20 and divided by 10. Level 15 gives scale 1.5, anything
        /// below 10 gives 1, and anything above 20 gives 2.
        /// </summary>
        internal void Apply(int level)
        {
            Capture();
            float scale = Math.Clamp(level, 10, 20) / 10f;
            // Column widths and window size grow by only 35% of the extra text scale. Scale 1.5
            // gives 1 + 0.5 * 0.35 = 1.175, and scale 2 gives 1.35.
            float layoutGrowth = 1 + Math.Max(0, scale - 1) * 0.35f;
            form.SuspendLayout();
            try
            {
                foreach (KeyValuePair<Control, float> item in baseFontSizes)
                {
                    Control control = item.Key;
                    // Keeps the control's current family and style but takes the size from the
                    // captured base, with an 8 pt floor.
                    control.Font = new Font(control.Font.FontFamily, Math.Max(8f, item.Value * scale), control.Font.Style);
                }
                foreach (KeyValuePair<RowStyle, float> item in baseRowHeights)
                {
                    RowStyle style = item.Key;
                    float baseHeight = item.Value;
                    style.Height = baseHeight * scale;
                }
                foreach (KeyValuePair<ColumnStyle, float> item in baseColumnWidths)
                {
                    ColumnStyle style = item.Key;
                    float baseWidth = item.Value;
                    style.Width = baseWidth * scale;
                }
                foreach (KeyValuePair<DataGridView, int> item in baseRowHeightsByGrid)
                {
                    DataGridView grid = item.Key;
                    int rowHeight = Math.Max(26, (int)Math.Round(item.Value * scale));
                    grid.RowTemplate.Height = rowHeight;
                    // The first loop has already scaled grid.Font, so the header font and header
                    // height follow the new size.
                    grid.ColumnHeadersDefaultCellStyle.Font = grid.Font;
                    grid.AutoResizeColumnHeadersHeight();
                }
                foreach (KeyValuePair<DataGridViewRow, int> item in baseGridRowHeights)
                {
                    DataGridViewRow row = item.Key;
                    row.Height = Math.Max(26, (int)Math.Round(item.Value * scale));
                }
                foreach (KeyValuePair<DataGridViewColumn, (int width, int minimum)> item in baseColumnSizes)
                {
                    DataGridViewColumn column = item.Key;
                    (int width, int minimum) = item.Value;
                    column.MinimumWidth = Math.Max(20, (int)Math.Round(minimum * layoutGrowth));
                    // A Fill column's width comes from its fill weight, so only its minimum width
                    // is set.
                    if (column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill)
                    {
                        column.Width = Math.Max(column.MinimumWidth, (int)Math.Round(width * layoutGrowth));
                    }
                }
                foreach (KeyValuePair<DataGridViewCellStyle, (FontFamily family, float size, FontStyle style)> item in baseCellStyleFonts)
                {
                    DataGridViewCellStyle style = item.Key;
                    (FontFamily family, float size, FontStyle fontStyle) = item.Value;
                    style.Font = new Font(family, Math.Max(8f, size * scale), fontStyle);
                }
                ResizeAndCenter(scale);
            }
            finally
            {
                form.ResumeLayout(true);
                form.PerformLayout();
            }
        }

        /// <summary>
        /// Runs only once. Controls, rows or columns added after the first Apply are not scaled.
        /// </summary>
        private void Capture()
        {
            if (captured) return;
            captured = true;
            baseClientSize = form.ClientSize;
            CaptureControl(form);
        }

        private void CaptureControl(Control control)
        {
            baseFontSizes[control] = control.Font.Size;
            if (control is TableLayoutPanel table)
            {
                foreach (RowStyle style in table.RowStyles)
                {
                    if (style.SizeType == SizeType.Absolute) baseRowHeights[style] = style.Height;
                }
                foreach (ColumnStyle style in table.ColumnStyles)
                {
                    if (style.SizeType == SizeType.Absolute) baseColumnWidths[style] = style.Width;
                }
            }
            if (control is DataGridView grid)
            {
                // Base row heights are floored at 26 px, which is the same floor Apply uses.
                baseRowHeightsByGrid[grid] = Math.Max(26, grid.RowTemplate.Height);
                CaptureCellStyle(grid.DefaultCellStyle, grid.Font);
                CaptureCellStyle(grid.RowsDefaultCellStyle, grid.Font);
                CaptureCellStyle(grid.AlternatingRowsDefaultCellStyle, grid.Font);
                CaptureCellStyle(grid.ColumnHeadersDefaultCellStyle, grid.Font);
                CaptureCellStyle(grid.RowHeadersDefaultCellStyle, grid.Font);
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    baseColumnSizes[column] = (column.Width, column.MinimumWidth);
                    CaptureCellStyle(column.DefaultCellStyle, grid.Font);
                }
                foreach (DataGridViewRow row in grid.Rows)
                {
                    baseGridRowHeights[row] = Math.Max(26, row.Height);
                }
            }
            foreach (Control child in control.Controls) CaptureControl(child);
        }

        private void CaptureCellStyle(DataGridViewCellStyle style, Font fallback)
        {
            // A style object reached more than once keeps the values from its first capture.
            if (baseCellStyleFonts.ContainsKey(style)) return;
            // A style with no font of its own inherits one, so the grid font is taken as its base.
            // Apply then gives the style an explicit font.
            Font font = style.Font ?? fallback;
            baseCellStyleFonts[style] = (font.FontFamily, font.Size, font.Style);
        }

        private void ResizeAndCenter(float scale)
        {
            // A maximized window keeps the size the system gave it.
            if (form.WindowState == FormWindowState.Maximized) return;
            float layoutGrowth = 1 + Math.Max(0, scale - 1) * 0.35f;
            Rectangle area = Screen.FromControl(form).WorkingArea;
            // Capped at 95% of the working area. An 800 px base at growth 1.35 asks for 1080 px,
            // which a 1024 px area cuts to 972.
            int width = Math.Min((int)Math.Round(baseClientSize.Width * layoutGrowth), (int)(area.Width * 0.95));
            int height = Math.Min((int)Math.Round(baseClientSize.Height * layoutGrowth), (int)(area.Height * 0.95));
            // The centre is read before resizing, so the window grows around where it already was.
            Point center = form.Bounds.IsEmpty
                ? new Point(area.Left + area.Width / 2, area.Top + area.Height / 2)
                : new Point(form.Left + form.Width / 2, form.Top + form.Height / 2);
            form.ClientSize = new Size(width, height);
            // If the window is wider or taller than the area, min would exceed max and Math.Clamp
            // would throw. Max pins the window to the left or top edge instead.
            int maxX = Math.Max(area.Left, area.Right - form.Width);
            int maxY = Math.Max(area.Top, area.Bottom - form.Height);
            form.Location = new Point(
                Math.Clamp(center.X - form.Width / 2, area.Left, maxX),
                Math.Clamp(center.Y - form.Height / 2, area.Top, maxY));
        }
    }
}
