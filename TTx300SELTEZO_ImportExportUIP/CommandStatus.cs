/*
 * Holds a command's status as two strings that XmlSerializer maps to the "code" and "description"
 * attributes of the element it reads or writes.
 */
using System.Xml.Serialization;

namespace TTx300SELTEZO_ImportExportUIP
{
    /// <summary>
    /// The status of a command, read and written by XmlSerializer with the command.
    /// </summary>
    public class CommandStatus
    {
        #region "缺省成員屬性設定"

        /// <summary>
        /// Stays null when the element has no code attribute, and the setter takes any string as
        /// given.
        /// </summary>
        private string _Code;
        [XmlAttribute("code")]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                this._Code = value;
            }
        }

        private string _Description;
        [XmlAttribute("description")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }

        #endregion
    }
}
