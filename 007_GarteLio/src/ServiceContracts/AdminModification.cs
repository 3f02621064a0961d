using System;
using System.Xml.Serialization;

namespace ServiceContracts
{
    /// <summary>
    /// XmlAttribute makes each property an attribute of the element rather than a child element.
    /// </summary>
    [Serializable]
    public class AdminModification
    {
        private DateTime lastModified;
        private String userName;
        private String computerName;

        /// <summary>
        /// Last modified time
        /// </summary>
        [XmlAttribute]
        public DateTime LastModified
        {
            get { return lastModified; }
            set { lastModified = value; }
        }

        /// <summary>
        /// Last modified user name
        /// </summary>
        [XmlAttribute]
        public String UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// Last modified computer
        /// </summary>
        [XmlAttribute]
        public String ComputerName
        {
            get { return computerName; }
            set { computerName = value; }
        }

        /// <summary>
        /// Gets the last modification
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static AdminModification GetLastModification(GallevanDBDataContext db)
        {
            // Kept in the database as its Serialize text; none stored gives null.
            string stored = db.LastAdminModification;
            return string.IsNullOrEmpty(stored) ? null : (AdminModification)new XmlSerializer(typeof(AdminModification)).Deserialize(new System.IO.StringReader(stored));
        }

        /// <summary>
        /// Serializes the modification
        /// </summary>
        /// <returns></returns>
        public String Serialize()
        {
            System.IO.StringWriter writer = new System.IO.StringWriter();
            new XmlSerializer(typeof(AdminModification)).Serialize(writer, this);
            return writer.ToString();
        }
    }
}
