/*
 * Tests the FlowER logger through its static Logger.Write, configured by Log.config next to the
 * test assembly. Each test uses a fresh module name, so the dated files it checks under logs
 * belong to it alone. The tests cover how each entry class is formatted, level filtering,
 * concurrent sink creation, CDATA handling in TextFormatter, failures sent to Mono's local event
 * log, and how WebErrorLogEntry reads the current HTTP request.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml;
using Xunit;
using ZallaRo.FlowER.Logging.Config;
using ZallaRo.FlowER.Logging.Formatters;
using ZallaRo.FlowER.Logging.LogEntries;
using ZallaRo.FlowER.Logging.Sinks;

namespace ZallaRo.FlowER.Logging.Tests
{
	public class FlowERTests
	{
		readonly string m_Module = "M" + Guid.NewGuid().ToString("N");

		string LogFile(string level)
		{
			// Mirrors the file sink's pattern {module}_{level}_{date}.log, with the date as
			// yyyyMMdd.
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", m_Module + "_" + level + "_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
		}

		string EventLogFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "eventlog-" + Guid.NewGuid().ToString("N"));
			// On Mono, the local: form of MONO_EVENTLOG_TYPE stores event log entries as files
			// under this folder. A new folder per check means each check sees only its own
			// failure.
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + folder);
			return folder;
		}

		static string EventLogText(string folder)
		{
			if (!Directory.Exists(folder))
			{
				return "";
			}
			string text = string.Join("\n", Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(File.ReadAllText));
			// The folder is removed once it has been read.
			Directory.Delete(folder, true);
			return text;
		}

		[Fact]
		public void EachEntryClassIsWrittenWithItsOwnFields()
		{
			Logger.Write(new ServiceInfoLogEntry("ServiceInfo", m_Module, "Info", "service info", "g1"));
			Logger.Write(new WebInfoLogEntry("WebInfo", m_Module, "Info", "web info", "g2"));
			Logger.Write(new ServiceDebugLogEntry("ServiceDebug", m_Module, "Debug", "service debug", "g3", "content3"));
			Logger.Write(new WebDebugLogEntry("WebDebug", m_Module, "Debug", "web debug", "g4", "content4"));
			Logger.Write(new ServiceErrorLogEntry("ServiceError", m_Module, "Error", "service error", "g5", "error5", "context5"));
			Logger.Write(new WebErrorLogEntry("WebError", m_Module, "Error", "web error", "g6", "error6", "context6", "http://host/page", "a=1", "10.0.0.9", "Unix", "Firefox"));

			// Both Info entries share one file because the name uses only module and level, not
			// category, and the lines keep write order. Extra fields follow after " | ", and the
			// web error ends with IP, OS and browser separated by spaces.
			string[] info = File.ReadAllLines(LogFile("Info"));
			Assert.Equal(2, info.Length);
			Assert.EndsWith("ServiceInfo " + m_Module + " [Info] g1: service info", info[0]);
			Assert.EndsWith("WebInfo " + m_Module + " [Info] g2: web info", info[1]);
			string[] debug = File.ReadAllLines(LogFile("Debug"));
			Assert.EndsWith("ServiceDebug " + m_Module + " [Debug] g3: service debug | content3", debug[0]);
			Assert.EndsWith("WebDebug " + m_Module + " [Debug] g4: web debug | content4", debug[1]);
			string[] error = File.ReadAllLines(LogFile("Error"));
			Assert.EndsWith("ServiceError " + m_Module + " [Error] g5: service error | error5 | context5", error[0]);
			Assert.EndsWith("WebError " + m_Module + " [Error] g6: web error | error6 | context6 | http://host/page | a=1 | 10.0.0.9 Unix Firefox", error[1]);
		}

		[Fact]
		public void LevelFilterDropsLevelsItDoesNotEnable()
		{
			// Warning is not an enabled level, so nothing is written. Lower-case info is accepted
			// and goes to a file named with info.
			Logger.Write(new ServiceInfoLogEntry("ServiceInfo", m_Module, "Warning", "dropped", "g"));
			Logger.Write(new ServiceInfoLogEntry("ServiceInfo", m_Module, "info", "kept", "g"));

			Assert.False(File.Exists(LogFile("Warning")));
			Assert.EndsWith("kept", File.ReadAllText(LogFile("info")).TrimEnd());
		}

		[Fact]
		public void SinkRequestedByManyThreadsAtOnceIsCreatedOnce()
		{
			// Each of the 200 rounds releases four threads at once and uses a new sink name, so
			// GetSink must create the sink under contention. All four threads must receive the
			// same instance.
			for (int round = 0; round < 200; round++)
			{
				var data = new FileSinkData { Name = "s" + round, TypeName = "ZallaRo.FlowER.Logging.Sinks.FileSink", FileName = "x.log" };
				var barrier = new Barrier(4);
				// LongRunning gives each task its own thread, so all four can meet at the barrier
				// at the same moment.
				Task<ILogSink>[] tasks = Enumerable.Range(0, 4).Select(i => Task.Factory.StartNew(() => { barrier.SignalAndWait(); return SinkFactory.GetSink(data); }, TaskCreationOptions.LongRunning)).ToArray();

				Assert.Single(tasks.Select(t => t.Result).Distinct());
			}
		}

		[Fact]
		public void TextFormatterFillsTokensAndPlacesCData()
		{
			var data = new TextFormatterData();
			data.Template = new XmlDocument().CreateCDataSection("<m>{CDATA_BEGIN_TAG}{Message}{CDATA_END_TAG}</m><g>{Group}</g>");
			data.Tokens.Add("Message");
			data.Tokens.Add("Group");

			// The message contains both CDATA delimiters. The expected output replaces them inside
			// the section with CLIENT_ placeholders, so the section cannot end early, while the
			// template's CDATA tokens become real delimiters.
			object text = new TextFormatter(data).Format(new ServiceInfoLogEntry("c", "m", "Info", "a]]>b<![CDATA[c", "grp"));

			Assert.Equal("<m><![CDATA[a{CLIENT_CDATA_END_TAG}b{CLIENT_CDATA_BEGIN_TAG}c]]></m><g>grp</g>", text);
		}

		[Fact]
		public void FailuresReachTheEventLogNotTheCaller()
		{
			string folder = EventLogFolder();
			// An unknown category is expected to produce a NullReferenceException in the event
			// log, not an exception in the test.
			Logger.Write(new ServiceInfoLogEntry("NoSuchCategory", m_Module, "Info", "lost", "g"));
			Assert.Contains("NullReferenceException", EventLogText(folder));

			folder = EventLogFolder();
			// An info entry written under the ServiceError category fails on the Error token, and
			// no file is created for either level.
			Logger.Write(new ServiceInfoLogEntry("ServiceError", m_Module, "Error", "lost", "g"));
			Assert.Contains("Invalid token Error in TextFormatter.", EventLogText(folder));
			Assert.False(File.Exists(LogFile("Error")));
			Assert.False(File.Exists(LogFile("Info")));
		}

		[Fact]
		public void WebErrorEntryTakesTheRequestOnlyInsideOne()
		{
			var outside = new WebErrorLogEntry();
			// Outside a request the web fields carry no request data.
			Assert.Equal("", outside.Url + outside.Cookies + outside.ClientIP + outside.ClientOS + outside.ClientIE);

			var request = new HttpRequest("page.aspx", "http://host/app/page.aspx?id=7", "id=7");
			request.Cookies.Add(new HttpCookie("theme", "dark"));
			request.Browser = new HttpBrowserCapabilities { Capabilities = new Hashtable { { "platform", "UNIX" }, { "browser", "Firefox" }, { "majorversion", "3" }, { "type", "Firefox3" } } };
			// HttpContext.Current is set by hand so the constructor sees a request, and it is
			// cleared in finally so later tests run outside one.
			HttpContext.Current = new HttpContext(request, new HttpResponse(new StringWriter()));
			try
			{
				var inside = new WebErrorLogEntry();
				Assert.Equal("http://host/app/page.aspx?id=7", inside.Url);
				// ClientOS comes from the platform capability and ClientIE from type, not from the
				// browser name.
				Assert.Equal("UNIX", inside.ClientOS);
				Assert.Equal("Firefox3", inside.ClientIE);
				// Cookies are written as name=value; pairs, followed by a CRLF and a sessions:
				// label.
				Assert.Equal("theme=dark;\r\nsessions:", inside.Cookies);
			}
			finally
			{
				HttpContext.Current = null;
			}
		}
	}
}
