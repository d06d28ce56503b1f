/*
 * Immutable value holding a field id, a description, a premium flag and a format string, all set
 * once by the constructor and read through get-only properties.
 */
namespace RenmeRia {
    struct BondField {
        private readonly string id;
        private readonly string description;
        private readonly bool premium;
        private readonly string format;

        /// <summary>
        /// Left out, premium is false and format is "General"; default(BondField) skips this
        /// constructor, so its strings are null.
        /// </summary>
        public BondField(string id, string description, bool premium = false, string format = "General") {
            this.id = id;
            this.description = description;
            this.premium = premium;
            this.format = format;
        }

        public string Id {
            get { return id; }
        }

        public string Description {
            get { return description; }
        }

        public bool Premium {
            get { return premium; }
        }

        public string Format {
            get { return format; }
        }
    }
}
