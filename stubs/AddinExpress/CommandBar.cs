// Stand-in for Add-in Express's command bar components (ADXCommandBar, ADXCommandBarButton,
// ADXCommandBarComboBox): the add-in's "RenmeRia" toolbar. ADXExcelHost shows it as a WinForms
// strip; later changes (Caption, Enabled, Visible, Image, combo Items and Text) show there at once.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public class ADXCommandBar : Component
    {
        public ADXCommandBar(IContainer container) { container.Add(this); }

        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public int UpdateCounter { get; set; }
        /// <summary>The bar's buttons and combo boxes, in order.</summary>
        public List<Component> Controls { get; } = new List<Component>();

        internal CommandBarView View { get; set; }
    }

    public class ADXCommandBarButton : Component, IBarButton
    {
        private string caption;
        private bool enabled = true, visible = true;
        private int image = -1;
        private ImageList imageList;

        public ADXCommandBarButton(IContainer container) { container.Add(this); }

        public string ControlTag { get; set; }
        /// <summary>
        /// Stored only: the button's image is drawn exactly as the ImageList holds it, whereas
        /// Add-in Express makes this color transparent in the icon.
        /// </summary>
        public Color ImageTransparentColor { get; set; }
        public ADXMsoButtonStyle Style { get; set; }
        public int UpdateCounter { get; set; }
        public bool BeginGroup { get; set; }
        public string Caption { get { return caption; } set { caption = value; Changed(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public int Image { get { return image; } set { image = value; Changed(); } }
        public ImageList ImageList { get { return imageList; } set { imageList = value; Changed(); } }

        public event ADXClick_EventHandler Click;

        internal CommandBarView Bar { get; set; }
        Button IBarButton.View { get; set; }
        string IBarButton.DisplayText { get { return BarButton.Text(caption, imageList, image); } }
        bool IBarButton.Large { get { return false; } }
        Image IBarButton.CurrentImage { get { return BarButton.ImageOf(imageList, image); } }
        void IBarButton.RaiseClick() { Click?.Invoke(this); }

        private void Changed() { Bar?.Sync(); }
    }

    public class ADXCommandBarComboBox : Component
    {
        private string caption, text = "";
        private bool enabled = true, visible = true;

        public ADXCommandBarComboBox(IContainer container)
        {
            container.Add(this);
            Items.CollectionChanged += (s, e) => Changed();
        }

        public string ControlTag { get; set; }
        public ADXMsoComboStyle Style { get; set; }
        public int UpdateCounter { get; set; }
        public bool BeginGroup { get; set; }
        public string Caption { get { return caption; } set { caption = value; Changed(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public ObservableCollection<string> Items { get; } = new ObservableCollection<string>();

        /// <summary>What the user chose or typed in the box.</summary>
        public string Text
        {
            get { return View != null ? View.Text : text; }
            set { text = value ?? ""; if (View != null) View.Text = text; }
        }

        internal CommandBarView Bar { get; set; }
        internal ComboBox View { get; set; }

        private void Changed() { Bar?.Sync(); }
    }
}
