// Stand-in for Add-in Express's ribbon components (ADXRibbonTab, ADXRibbonGroup, ADXRibbonButton).
// They hold what the add-in's designer code sets; ADXExcelHost shows them as a WinForms panel, and
// changes the add-in makes later (Caption, Enabled, Visible, Image) show there at once.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public class ADXRibbonTab : Component
    {
        private string caption;

        public ADXRibbonTab(IContainer container) { container.Add(this); }

        public string Id { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public List<ADXRibbonGroup> Controls { get; } = new List<ADXRibbonGroup>();
        public string Caption { get { return caption; } set { caption = value; View?.Sync(); } }

        internal RibbonTabView View { get; set; }
    }

    public class ADXRibbonGroup : Component
    {
        private string caption;

        public ADXRibbonGroup(IContainer container) { container.Add(this); }

        public string Id { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public Color ImageTransparentColor { get; set; }
        public List<ADXRibbonButton> Controls { get; } = new List<ADXRibbonButton>();
        public string Caption { get { return caption; } set { caption = value; Tab?.Sync(); } }

        internal RibbonTabView Tab { get; set; }
    }

    public class ADXRibbonButton : Component, IRibbonControl, IBarButton
    {
        private string caption;
        private bool enabled = true, visible = true, showCaption = true;
        private int image = -1;
        private ImageList imageList;
        private ADXRibbonXControlSize size;

        public ADXRibbonButton(IContainer container) { container.Add(this); }

        public string Id { get; set; }
        public ADXRibbons Ribbons { get; set; }
        /// <summary>
        /// Stored only, as on the group and command bar button: the image is shown unchanged,
        /// whereas Add-in Express makes this color transparent.
        /// </summary>
        public Color ImageTransparentColor { get; set; }
        public string Caption { get { return caption; } set { caption = value; Changed(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public bool ShowCaption { get { return showCaption; } set { showCaption = value; Changed(); } }
        public int Image { get { return image; } set { image = value; Changed(); } }
        public ImageList ImageList { get { return imageList; } set { imageList = value; Changed(); } }
        public ADXRibbonXControlSize Size { get { return size; } set { size = value; Changed(); } }

        public event ADXRibbonOnAction_EventHandler OnClick;

        internal RibbonTabView Tab { get; set; }
        Button IBarButton.View { get; set; }
        string IBarButton.DisplayText { get { return BarButton.Text(showCaption ? caption : null, imageList, image); } }
        bool IBarButton.Large { get { return size == ADXRibbonXControlSize.Large; } }
        Image IBarButton.CurrentImage { get { return BarButton.ImageOf(imageList, image); } }
        /// <summary>
        /// The button object itself reaches the handler as the control, whereas Add-in Express
        /// passes a separate IRibbonControl object rather than the ADXRibbonButton.
        /// </summary>
        void IBarButton.RaiseClick() { OnClick?.Invoke(this, this, false); }

        private void Changed() { Tab?.Sync(); }
    }
}
