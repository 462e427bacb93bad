/*
 * Switches the application's NLog setup at runtime and adds custom logging helpers. ChangeLogLevel
 * copies one of two embedded rule files over NLog-rules.config in the program's base directory,
 * records it in selectedRule and reloads the configuration. ActivateLog and DeactivateLog pick the
 * Debug or Production entry from rulesResourceName. ChangeLogPath points the target named "file"
 * at a per-day log file in a new directory. The three extension methods log at Trace level and tag
 * each event with properties that layouts can read to show a custom level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NLog.Config;
using NLog.Conditions;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;

namespace NLog.Extensions
{
    /// <summary>
    /// Names an embedded rules file and the level it stands for; the display name starts out equal
    /// to the level.
    /// </summary>
    public class LogRuleResource
    {
        public string displayName { get; set; }
        public string level { get; set; }
        public string name { get; set; }

        public LogRuleResource(string level, string name)
        {
            displayName = level;
            this.level = level;
            this.name = name;
        }

        public static bool operator ==(LogRuleResource obj1, LogRuleResource obj2)
        {
            // The operators and Equals compare only level, so two resources that name different
            // files but share a level count as equal.
            return (obj1.level == obj2.level);
        }
        public static bool operator !=(LogRuleResource obj1, LogRuleResource obj2)
        {
            return (obj1.level != obj2.level);
        }

        public override bool Equals(object obj)
        {
            return obj is LogRuleResource && level == (obj as LogRuleResource).level;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public static class NLogHelper
    {
        /// <summary>
        /// Set only after a rules file has been copied, so it keeps the previous rule when
        /// ChangeLogLevel fails.
        /// </summary>
        public static LogRuleResource selectedRule;

        /// <summary>
        /// Search for the FileTarget in the LoggingRules and change path to the new location
        /// </summary>
        /// <param name="directory"> new directory </param>
        public static void ChangeLogPath(string directory)
        {
            // Nothing happens if there is no configuration or it has no named targets.
            if (LogManager.Configuration != null && LogManager.Configuration.ConfiguredNamedTargets.Count != 0)
            {
                Target target = LogManager.Configuration.FindTargetByName("file");

                if (target == null)
                {
                    LogManager.GetCurrentClassLogger().Error("Target \"file\" not found in the NLOG configuration");
                    return;
                }


                FileTarget fileTarget = null;
                // A wrapper target is unwrapped one level only; a FileTarget nested deeper yields
                // null and the error below.
                var wrapperTarget = target as WrapperTargetBase;
                if (wrapperTarget == null)
                {
                    fileTarget = target as FileTarget;
                }
                else
                {
                    fileTarget = wrapperTarget.WrappedTarget as FileTarget;
                }

                if (fileTarget == null)
                {
                    LogManager.GetCurrentClassLogger().Error("Could not get a FileTarget from " + target.GetType());
                    return;
                }

                // ${shortdate} gives one log file per day named by its date, and
                // ReconfigExistingLoggers applies the new path to loggers already created.
                fileTarget.FileName = directory +"/${shortdate}.log";
                LogManager.ReconfigExistingLoggers();
            }
        }

        /// <summary>
        /// Static field initializers run in text order, so these instances exist before
        /// rulesResourceName is filled and the dictionary holds them rather than nulls.
        /// </summary>
        public static readonly LogRuleResource productionRulesResource = new LogRuleResource("Production", "NLog-rules-production.config");
        public static readonly LogRuleResource debugRulesResource = new LogRuleResource("Debug", "NLog-rules-debug.config");

        public static Dictionary<string, LogRuleResource> rulesResourceName = new Dictionary<string, LogRuleResource>() {
            {"Production", productionRulesResource },
            {"Debug", debugRulesResource }
        };

        public static void ActivateLog()
        {
            NLogHelper.ChangeLogLevel(rulesResourceName["Debug"]);
        }

        public static void DeactivateLog()
        {
            NLogHelper.ChangeLogLevel(rulesResourceName["Production"]);
        }

        public static void ChangeLogLevel(LogRuleResource rule)
        {
            // The destination is always the program's base directory, whichever rule is chosen.
            string programLocation = SimpleLayout.Evaluate("${basedir}NLog-rules.config");

            // Copies NLog-rules.config from libary object file to program working directory
            try
            {
                // The resource name is "CytaDor.Resources." plus the rule file name; a missing
                // resource yields a null stream and lands in the catch.
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CytaDor.Resources." + rule.name))
                {
                    // Create truncates, so a shorter resource leaves no trailing bytes of the
                    // previous file behind.
                    using (var fileStream = File.Create(programLocation))
                    {
                        // Copies the whole embedded file; any I/O failure skips the reload and is
                        // logged in the catch.
                        stream.CopyTo(fileStream);
                    }
                }

                selectedRule = rule;
                // Reload builds a new configuration from its source, and ReconfigExistingLoggers
                // applies it to loggers already created.
                LogManager.Configuration = LogManager.Configuration.Reload();
                LogManager.ReconfigExistingLoggers();
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Error(e);
            }
        }

        /// <summary>
        /// Extension method for logging radio queries
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="message"></param>
        public static void RadioRx(this Logger logger, string message)
        {
            // At Trace level these events appear only when the active rules let Trace through; the
            // properties carry the shown level name, a title and a color key.
            var logEvent = new LogEventInfo(LogLevel.Trace, logger.Name, message);
            logEvent.Properties["customLevel"] = true;
            logEvent.Properties["level"] = "RADIORX";
            logEvent.Properties["title"] = "Recieved data";
            logEvent.Properties["colorLevel"] = "RadioRx";
            logger.Log(logEvent);
        }

        /// <summary>
        /// Extension method for logging radio responses
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="message"></param>
        public static void RadioTx(this Logger logger, string message)
        {
            // Same shape as RadioRx, with its own level name, title and color key.
            var logEvent = new LogEventInfo(LogLevel.Trace, logger.Name, message);
            logEvent.Properties["customLevel"] = true;
            logEvent.Properties["level"] = "RADIOTX";
            logEvent.Properties["title"] = "Sent data";
            logEvent.Properties["colorLevel"] = "RadioTx";
            logger.Log(logEvent);
        }

        /// <summary>
        /// Extension method for logging developer log
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="message"></param>
        public static void Developer(this Logger logger, string message)
        {
            // Sets no title property, unlike the two radio helpers.
            var logEvent = new LogEventInfo(LogLevel.Trace, logger.Name, message);
            logEvent.Properties["customLevel"] = true;
            logEvent.Properties["level"] = "DEVELOPER";
            logEvent.Properties["colorLevel"] = "Developer";
            logger.Log(logEvent);
        }
    }
}
