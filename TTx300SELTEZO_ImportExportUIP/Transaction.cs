using System.Collections.Generic;
using System.Xml.Serialization;

namespace TTx300SELTEZO_ImportExportUIP
{
    /// <summary>
    /// One transaction of a command, read and written by XmlSerializer with the command.
    /// </summary>
    public class Transaction
    {
        #region "缺省成員屬性設定"

        private string _Name;
        [XmlAttribute("name")]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        private List<Condition> _Condition;
        /// <summary>
        /// Each Condition element sits directly inside the transaction element, in document order.
        /// </summary>
        [XmlElement("Condition")]
        public List<Condition> Condition
        {
            get
            {
                return this._Condition;
            }
            set
            {
                this._Condition = value;
            }
        }

        #endregion
    }
}
