/*
 * A read-only dialog whose list box shows one label per installed template. The list is filled
 * from Templates.getInstalledTemplates each time the form loads, and Escape or the Close button
 * dismisses the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace RenmeRia
{
    /// <summary>
    /// Lists the report templates installed under the registry's Templates container.
    /// </summary>
    public class TemplateManagerWin : Form
    {
        private Label titleLbl;
        private ListBox templateList;
        private Button closeBtn;
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            titleLbl = new Label();
            templateList = new ListBox();
            closeBtn = new Button();
            SuspendLayout();
            titleLbl.AutoSize = true;
            titleLbl.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            titleLbl.Location = new Point(13, 13);
            titleLbl.Name = "titleLbl";
            titleLbl.Size = new Size(149, 20);
            titleLbl.TabIndex = 0;
            titleLbl.Text = "Installed Templates";
            templateList.FormattingEnabled = true;
            templateList.Location = new Point(17, 42);
            templateList.Name = "templateList";
            templateList.Size = new Size(300, 186);
            templateList.TabIndex = 1;
            closeBtn.Location = new Point(208, 240);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new Size(109, 23);
            closeBtn.TabIndex = 2;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += new EventHandler(closeBtn_Click);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeBtn;
            ClientSize = new Size(334, 275);
            Controls.Add(closeBtn);
            Controls.Add(templateList);
            Controls.Add(titleLbl);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TemplateManagerWin";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "RenmeRia Templates";
            TopMost = true;
            Load += new EventHandler(TemplateManagerWin_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        public TemplateManagerWin()
        {
            InitializeComponent();
        }

        // The list is read on Load, not in the constructor: the add-in creates this window before
        // its start-up has installed the templates.
        private void TemplateManagerWin_Load(object sender, EventArgs e)
        {
            // Clearing first means the list holds only what getInstalledTemplates returns now,
            // with nothing left over from an earlier fill.
            templateList.Items.Clear();
            foreach (Template template in Templates.getInstalledTemplates())
            {
                // Only the label is kept, as a plain string. A selected item cannot be mapped back
                // to its Template object except by matching labels.
                templateList.Items.Add(template.getLabel());
            }
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
