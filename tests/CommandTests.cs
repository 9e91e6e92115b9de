/*
 * Checks that the Command type maps to and from XML through XmlSerializer: one test reads a full
 * command description into its properties, and the other writes a command that has only a name
 * set.
 */
using System.IO;
using System.Xml.Serialization;
using TTx300SELTEZO_ImportExportUIP;
using Xunit;

namespace Tests
{
    public class CommandTests
    {
        [Fact]
        public void ReadsACommandDescription()
        {
            // The Condition's expresion attribute holds the escaped text &gt;, so the test also
            // checks that the serializer hands back the decoded ">".
            const string xml =
                "<Command operation='read' name='Read tag' number='13' type='hart'>" +
                "<Transaction name='request'><Condition name='c1' parameter='tag' value='5' expresion='&gt;' /></Transaction>" +
                "<Transaction name='reply' />" +
                "<CommandStatus code='0' description='ok' />" +
                "</Command>";

            var command = (Command)new XmlSerializer(typeof(Command)).Deserialize(new StringReader(xml));

            Assert.Equal(new[] { "read", "Read tag", "13", "hart" }, new[] { command.Operation, command.Name, command.Number, command.Type });
            // The Transaction elements must come back in document order, request before reply.
            Assert.Equal(new[] { "request", "reply" }, command.Transaction.ConvertAll(t => t.Name));
            Condition condition = Assert.Single(command.Transaction[0].Condition);
            Assert.Equal(new[] { "c1", "tag", "5", ">" }, new[] { condition.Name, condition.Parameter, condition.Value, condition.Expresion });
            Assert.Equal("0", command.CommandStatus.Code);
            Assert.Equal("ok", command.CommandStatus.Description);
        }

        [Fact]
        public void LeavesOutWhatIsNotSet()
        {
            var writer = new StringWriter();
            // Only Name is given, so every other member keeps its default value.
            new XmlSerializer(typeof(Command)).Serialize(writer, new Command { Name = "Write tag" });

            string xml = writer.ToString();
            Assert.Contains("name=\"Write tag\"", xml);
            // A member left unset must add neither an attribute nor a child element to the output.
            Assert.DoesNotContain("operation=", xml);
            Assert.DoesNotContain("Transaction", xml);
            Assert.DoesNotContain("CommandStatus", xml);
        }
    }
}
