/*
 * Describes one condition as four string attributes, name, parameter, value and expresion, on an
 * element that XmlSerializer reads or writes. The properties only store and return their backing
 * fields, and any attribute missing from the XML leaves its property null.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace TTx300SELTEZO_ImportExportUIP
{
    public class Condition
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

        private string _Parameter;
        [XmlAttribute("parameter")]
        public string Parameter
        {
            get
            {
                return this._Parameter;
            }
            set
            {
                this._Parameter = value;
            }
        }

        private string _Value;
        [XmlAttribute("value")]
        public string Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                this._Value = value;
            }
        }

        private string _Expresion;
        /// <summary>
        /// The XML attribute is spelled expresion, and reading and writing depend on that exact
        /// string, so it must stay matched to the documents.
        /// </summary>
        [XmlAttribute("expresion")]
        public string Expresion
        {
            get
            {
                return this._Expresion;
            }
            set
            {
                this._Expresion = value;
            }
        }

        #endregion
    }
}
