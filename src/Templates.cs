/*
 * Sets up and lists the report templates: each template is a comma-separated field list in a text
 * file under Constants.TemplateDir, a PNG icon under Constants.ImageDir, and a set of values in
 * the registry subkey "Templates\<key>". InitializeTemplates must run first, since it creates both
 * directories and the "Templates" container that the other methods write to and read from.
 * addInitialTemplates writes the five built-in files only when they are missing, but it rewrites
 * their registry values on every call. getInstalledTemplates then turns every subkey found there
 * into a Template object.
 */
using System.Collections.Generic;
using System.IO;
using RenmeRia.Properties;
using System.Reflection;
using System.Drawing;

namespace RenmeRia
{
    class Templates
    {
        #region "variables"
        static Api bvApi = new Api();
        /// <summary>
        /// Shared by all the static methods; every key path passed to it has the form "Templates\\"
        /// plus a template key.
        /// </summary>
        static BVRegistry bvReg = new BVRegistry();
        #endregion

        #region "Initialization"
        /// <summary>
        /// The storage is created first because File.WriteAllText and Bitmap.Save in
        /// addInitialTemplates need both directories to exist. Directory.CreateDirectory returns
        /// without error when a directory already exists, so repeated runs keep existing files.
        /// </summary>
        public static void InitializeTemplates()
        {
            Directory.CreateDirectory(Constants.TemplateDir);
            Directory.CreateDirectory(Constants.ImageDir);
            // Created before addInitialTemplates sets values under "Templates\\<key>".
            bvReg.createContainer("Templates");
            addInitialTemplates();
        }
        #endregion

        #region "public functions"
        /// <summary>
        /// Returns one Template per subkey of "Templates", in the order getSubKeys gives them, so
        /// templates registered by other code appear alongside the five built-ins; with no subkeys
        /// the list is empty.
        /// </summary>
        public static List<Template> getInstalledTemplates()
        {
            List<Template> templates = new List<Template>();

            // Each size s is read from the value named "Image" + s, so 32 reads "Image32", which
            // is the only image value addInitialTemplates writes; 200 and 75 read "Image200" and
            // "Image75".
            int[] imageSizes = { 200, 75, 32 };

            foreach (string templateKey in bvReg.getSubKeys("Templates"))
            {
                Template template = new Template(templateKey);

                //add default template properties
                template.setDescription(bvReg.getValue("Description", "Templates\\" + templateKey));
                template.setLabel(bvReg.getValue("Label", "Templates\\" + templateKey));
                // For a built-in template this is the full path of its field-list file, as stored
                // by addInitialTemplates.
                template.setTemplateFile(bvReg.getValue("Template", "Templates\\" + templateKey));

                //set image caches
                foreach(int imageSize in imageSizes)
                {
                    // For example, key "AllFields" with size 32 calls getValue("Image32",
                    // "Templates\\AllFields"), which after addInitialTemplates holds
                    // Constants.ImageDir + "\\AllFields.png".
                    template.setImage(bvReg.getValue("Image" + imageSize.ToString(), "Templates\\" + templateKey), imageSize);
                }

                templates.Add(template);
            }

            return templates;
        }

        /// <summary>
        /// Registers five built-in templates, each with the same four steps: write the field-list
        /// file if missing, extract the icon from the assembly resources if missing, then set
        /// Description, Label, Template and Image32. Existing files are left as they are, so edits
        /// to a field list persist, while the registry values are overwritten on each call.
        /// Constants.TemplateDir and Constants.ImageDir must already exist, which
        /// InitializeTemplates ensures.
        /// </summary>
        public static void addInitialTemplates()
        {
            //Setup All Fields Template
            if (!File.Exists(Constants.TemplateDir + "\\AllFields.txt"))
            {
                // One line of comma-separated field names with no spaces; File.WriteAllText writes
                // it as the whole file content, with no trailing newline.
                string templateFields = "security_description,ytm_yield,volume,stress_test_m_500,stress_test_m_50,stress_test_m_450,stress_test_m_400,stress_test_m_350,stress_test_m_300,stress_test_m_250,stress_test_m_200,stress_test_m_150,stress_test_m_100,stress_test_a_500,stress_test_a_50,stress_test_a_450,stress_test_a_400,stress_test_a_350,stress_test_a_300,stress_test_a_250,stress_test_a_200,stress_test_a_150,stress_test_a_100,state,rich_cheap_percentage,rich_cheap,yield_rating,volatility_rating,summary_rating,sector_rating,market_rating,liquidity_rating,number_current_trades,maturity,last_trade_sell_yield,last_trade_sell_spread,last_trade_sell_price,last_trade_sell_date,last_trade_purchase_yield,last_trade_purchase_spread,last_trade_purchase_price,last_trade_purchase_date,last_trade_interdealer_yield,last_trade_interdealer_price,last_trade_interdealer_date,estimated_price_type,estimated_price,duration,dated_date,current_yield,coupon,avg_volume,days_average_sell_yield_30,days_average_sell_spread_30,days_average_sell_price_30,days_average_purchase_yield_30,days_average_purchase_spread_30,days_average_purchase_price_30,days_average_interdealer_yield_30,days_average_interdealer_price_30";
                File.WriteAllText(Constants.TemplateDir + "\\AllFields.txt", templateFields);
            }
            if (!File.Exists(Constants.ImageDir + "\\AllFields.png"))
            {
                // create icons
                System.Resources.ResourceManager RM = new System.Resources.ResourceManager("RenmeRia.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());

                // Looks up the "allfields" resource in RenmeRia.Properties.Resources and saves it
                // as a PNG, so the icon can be referenced by path.
                Bitmap allFields = RM.GetObject("allfields") as Bitmap;
                allFields.Save(Constants.ImageDir + "\\AllFields.png", System.Drawing.Imaging.ImageFormat.Png);

                // The bitmap is only needed to produce the file, so it is released right after
                // saving.
                allFields.Dispose();
            }
            // The subkey name "AllFields" is the template key that getInstalledTemplates passes to
            // the Template constructor.
            bvReg.setValue("Description", "All Fields", "Templates\\AllFields");
            bvReg.setValue("Label", "All Fields Report", "Templates\\AllFields");
            // Stores a full path built from Constants.TemplateDir, so readers can open the file
            // without knowing the directory.
            bvReg.setValue("Template", Constants.TemplateDir + "\\AllFields.txt", "Templates\\AllFields");
            bvReg.setValue("Image32", Constants.ImageDir + "\\AllFields.png", "Templates\\AllFields");

            // Setup Basic Fields Template
            if (!File.Exists(Constants.TemplateDir + "\\BasicFields.txt"))
            {
                // Nine fields, all of which also appear in the All Fields list.
                string templateFields = "security_description,coupon,current_yield,maturity,market_rating,last_trade_sell_price,last_trade_sell_date,last_trade_purchase_price,last_trade_purchase_date";
                File.WriteAllText(Constants.TemplateDir + "\\BasicFields.txt", templateFields);
            }
            if (!File.Exists(Constants.ImageDir + "\\BasicFields.png"))
            {
                // create icons
                System.Resources.ResourceManager RM = new System.Resources.ResourceManager("RenmeRia.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());

                Bitmap basicFields = RM.GetObject("basicfields") as Bitmap;
                basicFields.Save(Constants.ImageDir + "\\BasicFields.png", System.Drawing.Imaging.ImageFormat.Png);

                basicFields.Dispose();
            }
            bvReg.setValue("Description", "Basic Fields", "Templates\\BasicFields");
            bvReg.setValue("Label", "Basic Fields Report", "Templates\\BasicFields");
            bvReg.setValue("Template", Constants.TemplateDir + "\\BasicFields.txt", "Templates\\BasicFields");
            bvReg.setValue("Image32", Constants.ImageDir + "\\BasicFields.png", "Templates\\BasicFields");

            // Setup Rating Fields Template
            if (!File.Exists(Constants.TemplateDir + "\\RatingFields.txt"))
            {
                // Ten fields that combine prices and yields with the five rating fields.
                string templateFields = "security_description,estimated_price,coupon,current_yield,market_rating,ytm_yield,yield_rating,summary_rating,liquidity_rating,volatility_rating";
                File.WriteAllText(Constants.TemplateDir + "\\RatingFields.txt", templateFields);
            }
            if (!File.Exists(Constants.ImageDir + "\\RatingFields.png"))
            {
                // create icons
                System.Resources.ResourceManager RM = new System.Resources.ResourceManager("RenmeRia.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());

                Bitmap ratingFields = RM.GetObject("ratingfields") as Bitmap;
                ratingFields.Save(Constants.ImageDir + "\\RatingFields.png", System.Drawing.Imaging.ImageFormat.Png);

                ratingFields.Dispose();
            }
            bvReg.setValue("Description", "Ratings" , "Templates\\RatingFields");
            bvReg.setValue("Label", "Ratings Report", "Templates\\RatingFields");
            bvReg.setValue("Template", Constants.TemplateDir + "\\RatingFields.txt", "Templates\\RatingFields");
            bvReg.setValue("Image32", Constants.ImageDir + "\\RatingFields.png", "Templates\\RatingFields");

            // Setup Estimated Price Report Template
            if (!File.Exists(Constants.TemplateDir + "\\EPRFields.txt"))
            {
                // Pairs estimated_price and its type with the last-trade and 30-day average
                // purchase and sell prices.
                string templateFields = "security_description,estimated_price,estimated_price_type,coupon,last_trade_purchase_price,last_trade_purchase_date,last_trade_sell_price,last_trade_sell_date,days_average_purchase_price_30,days_average_sell_price_30";
                File.WriteAllText(Constants.TemplateDir + "\\EPRFields.txt", templateFields);
            }
            if (!File.Exists(Constants.ImageDir + "\\EPRFields.png"))
            {
                // create icons
                System.Resources.ResourceManager RM = new System.Resources.ResourceManager("RenmeRia.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());

                Bitmap eprFields = RM.GetObject("eprfields") as Bitmap;
                eprFields.Save(Constants.ImageDir + "\\EPRFields.png", System.Drawing.Imaging.ImageFormat.Png);

                eprFields.Dispose();
            }
            // Description and Label hold the same text for this template, unlike the other four.
            bvReg.setValue("Description", "Estimated Price Report", "Templates\\EPRFields");
            bvReg.setValue("Label", "Estimated Price Report", "Templates\\EPRFields");
            bvReg.setValue("Template", Constants.TemplateDir + "\\EPRFields.txt", "Templates\\EPRFields");
            bvReg.setValue("Image32", Constants.ImageDir + "\\EPRFields.png", "Templates\\EPRFields");

            // Setup Historical Estimated Price Report Template
            if (!File.Exists(Constants.TemplateDir + "\\HEPRFields.txt"))
            {
                // This template names renmeria_estimated_price and renmeria_estimated_price_type
                // rather than the estimated_price fields used by the other templates.
                string templateFields = "security_description,renmeria_estimated_price,date,renmeria_estimated_price_type,coupon";
                File.WriteAllText(Constants.TemplateDir + "\\HEPRFields.txt", templateFields);
            }
            if (!File.Exists(Constants.ImageDir + "\\HEPRFields.png"))
            {
                // create icons
                System.Resources.ResourceManager RM = new System.Resources.ResourceManager("RenmeRia.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());

                Bitmap heprFields = RM.GetObject("heprfields") as Bitmap;
                heprFields.Save(Constants.ImageDir + "\\HEPRFields.png", System.Drawing.Imaging.ImageFormat.Png);

                heprFields.Dispose();
            }
            bvReg.setValue("Description", "Historical Estimated Price Report", "Templates\\HEPRFields");
            // Here the Label is shorter than the Description.
            bvReg.setValue("Label", "Historical Estimated Price", "Templates\\HEPRFields");
            bvReg.setValue("Template", Constants.TemplateDir + "\\HEPRFields.txt", "Templates\\HEPRFields");
            // As with the other four, only the 32-pixel image value is set, so
            // getInstalledTemplates finds no Image200 or Image75 value written for these keys.
            bvReg.setValue("Image32", Constants.ImageDir + "\\HEPRFields.png", "Templates\\HEPRFields");
        }
        #endregion
    }
}
