/*
 * Checks the string forms the BREW package writes to its project settings: build choice, ARM
 * compiler and processor, the mapping between compiler display names and build variants, the
 * composed variant string, and the lookup of a configuration. Each theory asserts both directions,
 * so changing only one side of a mapping fails the other assert.
 */
using Xunit;
using Talvavan.BREWMPVsPkg;

namespace BREWMPVsPkg.Tests
{
    // The strings are what the project settings file holds.
    public class BrewBuildProjSettingsTests
    {
        /// <summary>
        /// Each case round-trips. The stored text need not equal the enum member's name:
        /// CustomBuildCmd is written as "CustomBuild".
        /// </summary>
        [Theory]
        [InlineData(ARMBuildChoice.Default, "Default")]
        [InlineData(ARMBuildChoice.ProjectSpecific, "ProjectSpecific")]
        [InlineData(ARMBuildChoice.CustomBuildCmd, "CustomBuild")]
        public void EncodesTheBuildChoice(ARMBuildChoice choice, string text)
        {
            Assert.Equal(text, BrewBuildProjSettings.GetARMBuildChoiceToString(choice));
            Assert.Equal(choice, BrewBuildProjSettings.GetARMBuildChoiceFromString(text));
        }

        [Theory]
        [InlineData(ARMCompiler.None, "None")]
        [InlineData(ARMCompiler.ADS12, "ADS 1.2")]
        [InlineData(ARMCompiler.CodeSourcery, "CodeSourcery")]
        [InlineData(ARMCompiler.RVCT22, "RVCT 2.2")]
        [InlineData(ARMCompiler.RVCT30, "RVCT 3.0")]
        public void EncodesTheCompiler(ARMCompiler compiler, string text)
        {
            Assert.Equal(text, BrewBuildProjSettings.GetARMCompilerToString(compiler));
            Assert.Equal(compiler, BrewBuildProjSettings.GetARMCompilerFromString(text));
        }

        /// <summary>
        /// ARMProcessor.None is written as an empty string, and an empty string reads back as None.
        /// </summary>
        [Theory]
        [InlineData(ARMProcessor.None, "")]
        [InlineData(ARMProcessor.ARM9, "ARM9")]
        [InlineData(ARMProcessor.ARM11, "ARM11")]
        public void EncodesTheProcessor(ARMProcessor processor, string text)
        {
            Assert.Equal(text, BrewBuildProjSettings.GetARMProcessorToString(processor));
            Assert.Equal(processor, BrewBuildProjSettings.GetARMProcessorFromString(text));
        }

        /// <summary>
        /// The empty display name and the empty variant map to each other. The "Codesourcery"
        /// display name maps to "armgcc", which carries no processor suffix, unlike the RVCT and
        /// ADS variants.
        /// </summary>
        [Theory]
        [InlineData("Win32", "Win32")]
        [InlineData("ADS 1.2 (ARM9)", "ADS12arm9")]
        [InlineData("RVCT 2.2 (ARM9)", "RVCT22arm9")]
        [InlineData("RVCT 2.2 (ARM11)", "RVCT22arm11")]
        [InlineData("RVCT 3.0 (ARM9)", "RVCT30arm9")]
        [InlineData("RVCT 3.0 (ARM11)", "RVCT30arm11")]
        [InlineData("Codesourcery", "armgcc")]
        [InlineData("", "")]
        public void NamesTheCompilerVariant(string displayName, string variant)
        {
            Assert.Equal(variant, BrewBuildConfigurationSettings.GetBuildVariantFromCompilerDisplayName(displayName));
            Assert.Equal(displayName, BrewBuildConfigurationSettings.GetCompilerDisplayNameFromBuildVariant(variant));
        }

        /// <summary>
        /// Reading is lenient: text that matches no encoding gives Default instead of throwing.
        /// This is checked only one way, because Default writes "Default".
        /// </summary>
        [Fact]
        public void UnknownBuildChoiceIsDefault()
        {
            Assert.Equal(ARMBuildChoice.Default, BrewBuildProjSettings.GetARMBuildChoiceFromString("Other"));
        }

        /// <summary>
        /// The variant is the compiler-and-processor part, an underscore, then the configuration
        /// name. RVCT30 with ARM11 and "Debug" gives "RVCT30arm11_Debug". For CodeSourcery the ARM9
        /// processor adds nothing, so the result is "armgcc_Release".
        /// </summary>
        [Theory]
        [InlineData(ARMCompiler.RVCT30, ARMProcessor.ARM11, "Debug", "RVCT30arm11_Debug")]
        [InlineData(ARMCompiler.CodeSourcery, ARMProcessor.ARM9, "Release", "armgcc_Release")]
        public void BuildsTheVariantString(ARMCompiler compiler, ARMProcessor processor, string config, string expected)
        {
            Assert.Equal(expected, BrewBuildProjSettings.GetVariantString(compiler, processor, config));
        }

        // A configuration is found by its variant or by the compiler's display name.
        [Theory]
        [InlineData("Release", "RVCT22arm9", "RVCT22arm9")]
        [InlineData("Debug", "RVCT 2.2 (ARM11)", "RVCT22arm11")]
        [InlineData("Profile", "Win32", null)]
        public void FindsTheConfiguration(string name, string compiler, string expectedVariant)
        {
            // The settings are built from the Default choice, two empty strings and false, and the
            // compiler argument is either a variant or a display name. "RVCT 2.2 (ARM11)" resolves
            // to "RVCT22arm11". "Win32" is expected to give null, so the assert compares null with
            // null.
            BrewBuildConfigurationSettings config = new BrewBuildProjSettings(ARMBuildChoice.Default, "", "", false)
                .GetConfigSettings(name, compiler);
            Assert.Equal(expectedVariant, config == null ? null : config.CompilerVariant);
            // When a configuration is found, it must also carry the name it was looked up by.
            if (config != null)
                Assert.Equal(name, config.ConfigurationName);
        }
    }
}
