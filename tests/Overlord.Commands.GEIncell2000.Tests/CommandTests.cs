/*
 * xUnit tests of the plug-in's Command, built on the Host base class, which supplies NewCommand,
 * Configured, Step and SetVariable. They check that construction fails without a licence and that
 * validation reports missing settings. They also check the text ToString gives for each action
 * type and how a run's action-time parameters resolve variables. The rest cover the help topics,
 * the model images and the round trip of ParameterHelper text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Overlord.Utilities.Commands;
using Xunit;
using Action = Overlord.Model.Action;

namespace Overlord.Commands.GEIncell2000.Tests
{
    public class CommandTests : Host
    {
        [Fact]
        public void Creating_a_command_without_a_licence_fails()
        {
            // With no sockets granted, creating the command is expected to throw LicenseException.
            Overlord.Utilities.Security.Control.GrantSockets(0);
            Assert.Throws<LicenseException>(() => NewCommand());
        }

        [Fact]
        public void Validate_reports_each_missing_setting_as_fatal()
        {
            var action = Step(Command.ActionTypeEnum.CheckConnection);
            var errors = new ValidationErrorCollection();
            NewCommand().Validate(action, errors);
            // An unconfigured command reports five missing settings, each Fatal; after Configured,
            // the same CheckConnection step reports none.
            Assert.Equal(5, errors.Count);
            Assert.All(errors, error => Assert.Equal(ValidationError.ValidationLevels.Fatal, error.Level));

            errors.Clear();
            Configured().Validate(action, errors);
            Assert.Empty(errors);
        }

        [Theory]
        [InlineData(nameof(Command.ActionTypeEnum.CheckConnection), "Imager1 (6000) on 127.0.0.1:5025 - Check connection")]
        [InlineData(nameof(Command.ActionTypeEnum.Run), "Imager1 (6000) on 127.0.0.1:5025 - Run protocol: P | Run save folder: B | Run annotation: A | SaveType: UNIQUE | Run Timeout: 10")]
        [InlineData(nameof(Command.ActionTypeEnum.Select), "Imager1 (6000) on 127.0.0.1:5025 - Select protocol: PV | Select path: FV | Select annotation: AV | Return cancel state to C")]
        [InlineData(nameof(Command.ActionTypeEnum.CreateWorklist), "Imager1 (6000) on 127.0.0.1:5025 - Create Worklist - Return plate count to N | Return cancel state to C")]
        [InlineData(nameof(Command.ActionTypeEnum.GetWorklistValue), "Imager1 (6000) on 127.0.0.1:5025 - Get Worklist Value for Plate Number PN | Return Protocol to P | Return Base Path to B | Return Annotation toA")]
        public void ToString_describes_each_action_type(string type, string expected)
        {
            // Every field is filled for each action type, so each expected string shows which
            // fields that type uses. The model e6000 appears as 6000, and the GetWorklistValue
            // text is expected exactly as written, including "toA" with no space.
            var action = Step((Command.ActionTypeEnum)Enum.Parse(typeof(Command.ActionTypeEnum), type), p =>
            {
                p.ProtocolFile = "P"; p.BasePath = "B"; p.Annotation = "A"; p.ProtocolVariable = "PV";
                p.FolderVariable = "FV"; p.AnnoVariable = "AV"; p.Cancel = "C"; p.PlateCount = "N"; p.PlateNumber = "PN";
            });
            Assert.Equal(expected, Configured(model: "e6000").ToString(action));
        }

        [Fact]
        public void ToString_of_a_run_step_fails_before_setup()
        {
            // Expects KeyNotFoundException from the text of a Run step on a command that has gone
            // through neither Setup nor Configured.
            Assert.Throws<KeyNotFoundException>(() => NewCommand().ToString(Step(Command.ActionTypeEnum.Run)));
        }

        [Fact]
        public void GetActionTimeParameters_resolves_the_protocol_of_a_run()
        {
            // The protocol parameter names this variable, and GetActionTimeParameters is expected
            // to replace it with the variable's value. B and A name no variable that was set, so
            // they are expected to come back empty.
            SetVariable("protocolVar", @"/data/Assay.xaqp");
            var action = Step(Command.ActionTypeEnum.Run, p => { p.ProtocolFile = "protocolVar"; p.BasePath = "B"; p.Annotation = "A"; });

            var parms = new ParameterHelper(Configured().GetActionTimeParameters(action));
            Assert.Equal(@"/data/Assay.xaqp", parms.ProtocolFile);
            Assert.Equal(string.Empty, parms.BasePath);
            Assert.Equal(string.Empty, parms.Annotation);
        }

        [Fact]
        public void DynamicHelpCategory_offers_four_topics_in_the_assembly_help_file()
        {
            var category = NewCommand().DynamicHelpCategory();
            Assert.Equal("GEIncell 2000", category.Name);
            Assert.Equal(new[] { "Introduction", "Setup", "Actions", "Troubleshooting" }, category.Select(topic => topic.Name));
            Assert.All(category, topic => Assert.Equal("Overlord.Commands.GEIncell2000.chm", topic.HelpFileName));
        }

        [Fact]
        public void Image_is_given_for_each_model_and_an_unknown_model_throws()
        {
            var command = NewCommand();
            // The image is 32 pixels wide for the default model and for every name in eIncellType;
            // a name outside the enum throws ArgumentException.
            Assert.Equal(32, command.Image.Width);
            foreach (var model in Enum.GetNames(typeof(Command.eIncellType)))
            {
                command.Options["incellType"] = model;
                Assert.Equal(32, command.Image.Width);
            }
            command.Options["incellType"] = "e9999";
            Assert.Throws<ArgumentException>(() => command.Image);
        }

        [Fact]
        public void ParameterHelper_text_reads_back_to_the_same_fields()
        {
            var written = new ParameterHelper(null)
            {
                ActionType = Command.ActionTypeEnum.GetWorklistValue, ProtocolFile = "P", BasePath = "B",
                ProtocolVariable = "PV", FolderVariable = "FV", Cancel = "C", Annotation = "A",
                AnnoVariable = "AV", PlateNumber = "PN", PlateCount = "N"
            };
            // Text written by ToString must parse back into a helper that writes the same text and
            // keeps the action type and plate number.
            var read = new ParameterHelper(written.ToString());
            Assert.Equal(written.ToString(), read.ToString());
            Assert.Equal(Command.ActionTypeEnum.GetWorklistValue, read.ActionType);
            Assert.Equal("PN", read.PlateNumber);
        }
    }
}
