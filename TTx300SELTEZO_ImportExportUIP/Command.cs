/*
 * Holds one command that XmlSerializer reads from or writes to XML. Operation, Name, Number and
 * Type map to string attributes of the command element, while Transaction and CommandStatus map to
 * child elements. Each property only stores and returns its private backing field, with no checks,
 * so the values are kept exactly as the XML gives them.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace TTx300SELTEZO_ImportExportUIP
{
    public class Command
    {
        #region "缺省成員屬性設定"

        private string _Operation;
        /// <summary>
        /// XML attribute names are case-sensitive, so changing any of these strings stops existing
        /// documents from filling the matching property.
        /// </summary>
        [XmlAttribute("operation")]
        public string Operation
        {
            get
            {
                return this._Operation;
            }
            set
            {
                this._Operation = value;
            }
        }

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

        private string _Number;
        [XmlAttribute("number")]
        public string Number
        {
            get
            {
                return this._Number;
            }
            set
            {
                this._Number = value;
            }
        }

        private string _Type;
        [XmlAttribute("type")]
        public string Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                this._Type = value;
            }
        }

        private List<Transaction> _Transaction;
        /// <summary>
        /// Because XmlElement is put on a list, each Transaction is written as a repeated sibling
        /// element directly inside the command, with no wrapping list element.
        /// </summary>
        [XmlElement("Transaction")]
        public List<Transaction> Transaction
        {
            get
            {
                return this._Transaction;
            }
            set
            {
                this._Transaction = value;
            }
        }

        private CommandStatus _CommandStatus;
        /// <summary>
        /// No initializer is given, so this stays null when the input has no CommandStatus element.
        /// </summary>
        [XmlElement("CommandStatus")]
        public CommandStatus CommandStatus
        {
            get
            {
                return this._CommandStatus;
            }
            set
            {
                this._CommandStatus = value;
            }
        }

        #endregion
    }
}
