using System.Collections.Generic;

namespace RenmeRia
{
    /// <summary>
    /// One report template as the registry describes it: a field list file, a label and icons by
    /// size.
    /// </summary>
    class Template
    {
        private string id;
        private string description;
        private string label;
        private string templateFile;
        private Dictionary<int, string> images = new Dictionary<int, string>();

        public Template(string id)
        {
            this.id = id;
        }

        public void setDescription(string description)
        {
            this.description = description;
        }

        public void setLabel(string label)
        {
            this.label = label;
        }

        public string getLabel()
        {
            return label;
        }

        public void setTemplateFile(string templateFile)
        {
            this.templateFile = templateFile;
        }

        public string getTemplateFile()
        {
            return templateFile;
        }

        /// <summary>
        /// path is the image file of that size, or null when the template has none.
        /// </summary>
        public void setImage(string path, int size)
        {
            images[size] = path;
        }

        public string getImage(int size)
        {
            string path;
            return images.TryGetValue(size, out path) ? path : null;
        }
    }
}
