// Stand-in for the Office ribbon and toolbar that show Add-in Express controls: plain WinForms
// panels built by ADXExcelHost. Sync() re-reads the components, so the add-in's later changes show.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    /// <summary>What a view needs from a ribbon or toolbar button.</summary>
    internal interface IBarButton
    {
        Button View { get; set; }
        string DisplayText { get; }
        bool Large { get; }
        bool Enabled { get; }
        bool Visible { get; }
        Image CurrentImage { get; }
        void RaiseClick();
    }

    internal static class BarButton
    {
        /// <summary>The caption, or with none the key name of the image.</summary>
        public static string Text(string caption, ImageList list, int image)
        {
            if (!string.IsNullOrEmpty(caption)) return caption;
            // When there is no caption (or a ribbon button's ShowCaption is false), the image's
            // key name becomes the button text, whereas Office then shows the icon alone.
            if (list != null && image >= 0 && image < list.Images.Count) return list.Images.Keys[image];
            return "";
        }

        public static Image ImageOf(ImageList list, int image)
        {
            return list != null && image >= 0 && image < list.Images.Count ? list.Images[image] : null;
        }

        public static Button Create(IBarButton model)
        {
            Button b = new Button { FlatStyle = FlatStyle.Flat, UseVisualStyleBackColor = false };
            b.FlatAppearance.BorderColor = SystemColors.ControlDark;
            b.Click += (s, e) => model.RaiseClick();
            model.View = b;
            return b;
        }

        /// <summary>Copies the model's state to its button and returns the width it needs.</summary>
        public static int Update(IBarButton model)
        {
            Button b = model.View;
            b.Text = model.DisplayText;
            b.Image = model.CurrentImage;
            b.Enabled = model.Enabled;
            b.Visible = model.Visible;
            b.TextImageRelation = model.Large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            if (!model.Large) return Width(b.Text, b.Font) + (b.Image != null ? b.Image.Width + 4 : 0) + 14;
            // A long caption of a large button goes on two lines, broken at the space nearest its middle.
            int width = Width(b.Text, b.Font), half = b.Text.Length / 2;
            int space = b.Text.LastIndexOf(' ', half) >= 0 ? b.Text.LastIndexOf(' ', half) : b.Text.IndexOf(' ', half);
            if (width > 90 && space > 0)
                width = Math.Max(Width(b.Text.Substring(0, space), b.Font), Width(b.Text.Substring(space + 1), b.Font));
            return Math.Max(56, width + 14);
        }

        private static int Width(string text, Font font)
        {
            return TextRenderer.MeasureText(text, font).Width;
        }
    }

    internal abstract class BarView : Panel
    {
        /// <summary>Brings the view in step with its components (on the view's own thread).</summary>
        public void Sync()
        {
            if (InvokeRequired && IsHandleCreated) BeginInvoke(new Action(Sync));
            else Lay();
        }

        protected abstract void Lay();
    }

    /// <summary>One ribbon tab: its caption above the groups; each group's buttons with its caption under them.</summary>
    internal class RibbonTabView : BarView
    {
        private readonly ADXRibbonTab tab;
        private readonly Label header = new Label { AutoSize = true, Location = new Point(6, 2) };
        private readonly List<Panel> groupPanels = new List<Panel>();
        private readonly List<Label> groupLabels = new List<Label>();

        public RibbonTabView(ADXRibbonTab tab)
        {
            this.tab = tab;
            tab.View = this;
            // Each tab is its own strip docked at the top and always shown, unlike Office's
            // ribbon, which shows one selected tab at a time.
            Dock = DockStyle.Top;
            Height = 124;
            BackColor = Color.WhiteSmoke;
            header.Font = new Font(Font, FontStyle.Bold);
            Controls.Add(header);
            foreach (ADXRibbonGroup group in tab.Controls)
            {
                group.Tab = this;
                Panel panel = new Panel { BorderStyle = BorderStyle.FixedSingle };
                Label label = new Label { TextAlign = ContentAlignment.MiddleCenter, ForeColor = SystemColors.GrayText };
                panel.Controls.Add(label);
                foreach (ADXRibbonButton button in group.Controls)
                {
                    button.Tab = this;
                    panel.Controls.Add(BarButton.Create(button));
                }
                groupPanels.Add(panel);
                groupLabels.Add(label);
                Controls.Add(panel);
            }
            Lay();
        }

        protected override void Lay()
        {
            header.Text = tab.Caption;
            int gx = 4;
            for (int g = 0; g < tab.Controls.Count; g++)
            {
                ADXRibbonGroup group = tab.Controls[g];
                int x = 3;
                List<Button> column = new List<Button>();
                int columnWidth = 0;
                foreach (IBarButton button in group.Controls)
                {
                    int width = BarButton.Update(button);
                    if (!button.Visible) continue;
                    if (button.Large)
                    {
                        x = EndColumn(column, ref columnWidth, x);
                        button.View.Bounds = new Rectangle(x, 3, width, 72);
                        x += width + 2;
                    }
                    else
                    {
                        button.View.SetBounds(x, 3 + 24 * column.Count, 0, 23);
                        column.Add(button.View);
                        columnWidth = Math.Max(columnWidth, width);
                        if (column.Count == 3) x = EndColumn(column, ref columnWidth, x);
                    }
                }
                x = EndColumn(column, ref columnWidth, x);
                Label label = groupLabels[g];
                label.Text = group.Caption;
                int groupWidth = Math.Max(x + 1, TextRenderer.MeasureText(label.Text ?? "", label.Font).Width + 12);
                label.Bounds = new Rectangle(0, 78, groupWidth, 16);
                groupPanels[g].Bounds = new Rectangle(gx, 22, groupWidth + 2, 98);
                gx += groupWidth + 6;
            }
        }

        private static int EndColumn(List<Button> column, ref int width, int x)
        {
            if (column.Count == 0) return x;
            foreach (Button b in column) b.Width = width;
            x += width + 2;
            column.Clear();
            width = 0;
            return x;
        }
    }

    /// <summary>One toolbar: its name, then its buttons and combo boxes in a row, a line before each group.</summary>
    internal class CommandBarView : BarView
    {
        private readonly ADXCommandBar bar;
        private readonly Label header = new Label { AutoSize = true };
        private readonly Dictionary<object, Control> separators = new Dictionary<object, Control>();
        private readonly Dictionary<object, Label> comboLabels = new Dictionary<object, Label>();

        public CommandBarView(ADXCommandBar bar)
        {
            this.bar = bar;
            bar.View = this;
            // Each toolbar is a fixed row docked at the top, whereas an Office command bar can
            // also float or dock at another edge of the window.
            Dock = DockStyle.Top;
            Height = 30;
            BackColor = Color.Gainsboro;
            header.Font = new Font(Font, FontStyle.Bold);
            Controls.Add(header);
            foreach (object control in bar.Controls)
            {
                if (control is ADXCommandBarButton button)
                {
                    button.Bar = this;
                    Controls.Add(BarButton.Create(button));
                    if (button.BeginGroup) AddSeparator(button);
                }
                else if (control is ADXCommandBarComboBox combo)
                {
                    combo.Bar = this;
                    Label label = new Label { AutoSize = true };
                    ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, Width = 170, Text = combo.Text };
                    combo.View = box;
                    comboLabels[combo] = label;
                    Controls.Add(label);
                    Controls.Add(box);
                    if (combo.BeginGroup) AddSeparator(combo);
                }
            }
            Lay();
        }

        private void AddSeparator(object control)
        {
            Label line = new Label { BorderStyle = BorderStyle.Fixed3D, Size = new Size(2, 22) };
            separators[control] = line;
            Controls.Add(line);
        }

        protected override void Lay()
        {
            header.Text = bar.CommandBarName;
            header.Location = new Point(6, 8);
            int x = 12 + TextRenderer.MeasureText(header.Text ?? "", header.Font).Width;
            foreach (object control in bar.Controls)
            {
                ADXCommandBarButton button = control as ADXCommandBarButton;
                ADXCommandBarComboBox combo = control as ADXCommandBarComboBox;
                int width = button != null ? BarButton.Update(button) : 0;
                bool visible = button != null ? button.Visible : combo != null && combo.Visible;
                Control line;
                if (separators.TryGetValue(control, out line))
                {
                    line.Visible = visible;
                    if (visible) { line.Location = new Point(x + 2, 4); x += 8; }
                }
                if (button != null)
                {
                    if (visible) { ((IBarButton)button).View.Bounds = new Rectangle(x, 3, width, 24); x += width + 2; }
                }
                else if (combo != null)
                {
                    Label label = comboLabels[combo];
                    ComboBox box = combo.View;
                    label.Text = combo.Caption;
                    label.Visible = box.Visible = visible;
                    box.Enabled = combo.Enabled;
                    string text = box.Text;
                    box.Items.Clear();
                    foreach (string item in combo.Items) box.Items.Add(item);
                    box.Text = text;
                    if (visible)
                    {
                        label.Location = new Point(x, 8);
                        x += TextRenderer.MeasureText(label.Text ?? "", label.Font).Width + 4;
                        box.Location = new Point(x, 4);
                        x += box.Width + 4;
                    }
                }
            }
        }
    }
}
