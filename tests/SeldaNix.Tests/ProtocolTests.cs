using SeldaNix.Diagnostics.Managers;
using SeldaNix.Managers;
using SeldaNix.Protocol.Managers;
using SeldaNix.Utilities;
using Xunit;

namespace SeldaNix.Tests
{
    public class ProtocolTests
    {
        private readonly ProtocolHandlerManager protocolHandlerManager = new ProtocolHandlerManager(new LoggerManager());

        [Fact]
        public void RecognizesValidatesAndMatchesRequests()
        {
            // Switches and file paths only: there is no request, yet the set still passes
            // validation.
            string[] plain = { "/firstrun", "C:\\Videos\\clip.mp4" };
            // Scheme and part are expected to match regardless of case.
            string[] closeApp = { "/x", "SeldaNix://CloseApp" };
            // A request next to a foreign URI: the set fails validation as a whole, while closeapp
            // still matches as a later path segment.
            string[] foreign = { "seldanix://open/closeapp", "mailto:a@b" };

            Assert.False(protocolHandlerManager.ContainsProtocolRequest(plain));
            Assert.True(protocolHandlerManager.ValidateProtocolRequest(plain));
            Assert.False(protocolHandlerManager.HasProtocolRequestWithPart(plain, "closeapp"));

            Assert.True(protocolHandlerManager.ContainsProtocolRequest(closeApp));
            Assert.True(protocolHandlerManager.ValidateProtocolRequest(closeApp));
            Assert.True(protocolHandlerManager.HasProtocolRequestWithPart(closeApp, "closeapp"));
            Assert.False(protocolHandlerManager.HasProtocolRequestWithPart(closeApp, "open"));

            Assert.True(protocolHandlerManager.ContainsProtocolRequest(foreign));
            Assert.False(protocolHandlerManager.ValidateProtocolRequest(foreign));
            Assert.True(protocolHandlerManager.HasProtocolRequestWithPart(foreign, "closeapp"));
            // A matching part under another scheme does not count.
            Assert.False(protocolHandlerManager.HasProtocolRequestWithPart(new[] { "http://closeapp" }, "closeapp"));
        }

        [Fact]
        public void ObfuscatesQueryValuesOfRequestsOnly()
        {
            ObfuscationHelper.AddPlugin(protocolHandlerManager.Obfuscator);

            string[] obfuscated = ObfuscationHelper.ObfuscateSensitiveValues(new[] { "seldanix://open?token=abc&user=me", "/verbose?token=abc", "http://x?token=abc" });

            // Only query values of seldanix requests are masked; a switch with a query and an http
            // URI keep theirs.
            Assert.Equal(new[] { "seldanix://open?token=***&user=***", "/verbose?token=abc", "http://x?token=abc" }, obfuscated);
        }

        [Fact]
        public void CloseAppRequestReachesTheWatcherUntilItIsRemoved()
        {
            CommandLineManager commandLineManager = new CommandLineManager();
            commandLineManager.AddWatcher(protocolHandlerManager);
            int closeRequests = 0;
            protocolHandlerManager.CloseAppRequested += (sender, e) => closeRequests++;

            commandLineManager.ProcessCommandLine(new[] { "seldanix://closeapp" });
            // With a foreign URI added, the request is expected not to be raised, so the count
            // stays at one.
            commandLineManager.ProcessCommandLine(new[] { "seldanix://closeapp", "http://x" });
            Assert.Equal(1, closeRequests);

            commandLineManager.RemoveWatcher(protocolHandlerManager);
            commandLineManager.ProcessCommandLine(new[] { "seldanix://closeapp" });
            Assert.Equal(1, closeRequests);
        }
    }
}
