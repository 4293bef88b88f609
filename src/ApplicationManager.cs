/*
 * Runs the mock server's process-wide lifecycle. A single ApplicationManager, created on first
 * use, holds the language and datalink configuration. Initialize turns on activity logging,
 * initializes the datalink and connection managers, then exposes RP1210MockServer as a singleton
 * over a named IPC channel. Uninitialize undoes these steps in reverse and unregisters the channel
 * stored by Initialize, so it expects Initialize to have run first. Setup failures are rethrown as
 * NemesisException with a connection-failed, immediate-blocking error.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;

using NemesisCore;

namespace Nemesis
{
    public class ApplicationManager
    {
        #region Static Methods & Properties

        /// <summary>
        /// Set by the first read of Instance and returned unchanged on every later read.
        /// </summary>
        private static ApplicationManager instance;

        #region Instance

        public static ApplicationManager Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (instance == null)
                {
                    instance = new ApplicationManager();
                }

                return instance;
            }
        }

        #endregion

        #endregion

        #region Instance Methods & Properties

        private Language language;
        private DatalinkConfiguration datalinkConfiguration;

        #region Datalink Configuration

        public DatalinkConfiguration DatalinkConfiguration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (datalinkConfiguration == null)
                {
                    // Built only on first access, so every later read returns the same
                    // configuration object.
                    datalinkConfiguration = DatalinkConfiguration.CreateInstance();
                }

                return datalinkConfiguration;
            }
        }

        #endregion

        #region Language

        public Language Language
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return language;
            }
        }

        #endregion

        #region Constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ApplicationManager()
        {
            // English is fixed here, so Language returns a non-null value from construction
            // onward.
            language = Language.CreateInstance(LanguageType.English);
        }

        #endregion

        #region Initialize & Uninitialize

        /// <summary>
        /// Set by Initialize and cleared by Uninitialize; it is the handle Uninitialize needs to
        /// unregister the channel.
        /// </summary>
        private IpcServerChannel channel;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize()
        {
            // Enable Activity logging
            ActivityLog.EnableActivityLog(true);

            // Logging is enabled just before this, so this message and every later step are
            // recorded.
            ActivityLog.UpdateLog("***", "Start Mock Server");
            DatalinkManager.Initialize();
            ConnectionManager.Initialize();

            // A SystemException from creating the channel, registering it or setting the lease
            // time is rewrapped below; a zero LeaseTime gives remoted objects an unlimited lease.
            try
            {
                // create the server sink provider 
                BinaryServerFormatterSinkProvider serverSinkProvider = new BinaryServerFormatterSinkProvider();
                // The Low filter level restricts deserialization of calls from remote clients to
                // basic types.
                serverSinkProvider.TypeFilterLevel = TypeFilterLevel.Low;

                // create a dictionary of properties used to specify the channel attributes 
                Hashtable properties = new Hashtable();
                // Clients must connect with this same port name to reach the server.
                properties["portName"] = "RP1210IpcChannel";
                properties["name"] = "RP1210IpcChannel";

                // create an IPC channel using the specified properties 
                channel = new IpcServerChannel(properties, serverSinkProvider);

                // register the channel with the channel services 
                ChannelServices.RegisterChannel(channel, Environment.OSVersion.Platform != PlatformID.Unix);

                // make the mock server available to remote callers 
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(RP1210MockServer), "RP1210MockServer", WellKnownObjectMode.Singleton);

                // Disable sponsored lifetime management 
                LifetimeServices.LeaseTime = TimeSpan.Zero;
            }
            catch (NemesisException e)
            {
                // Keeps the original message, file name and line number, replacing only the code
                // and error type.
                throw new NemesisException(e.Message, NemesisExceptionCode_t.NMSC_CONNECTION_FAILED, NemesisErrorType_t.IMMEDIATE_BLOCKING_ERROR, e.getFileName(), e.getLineNumber());
            }
            catch (SystemException e)
            {
                // Frame 1 is the caller of Initialize; its method signature goes into the
                // file-name field, and its line number is 0 when no debug symbols are present.
                StackFrame sf = new StackFrame(1, true);

                string fileName = sf.GetMethod().ToString();
                uint lineNumber = (uint)sf.GetFileLineNumber();

                throw new NemesisException(e.Message, NemesisExceptionCode_t.NMSC_CONNECTION_FAILED, NemesisErrorType_t.IMMEDIATE_BLOCKING_ERROR, "Mock Server: " + fileName, lineNumber);
            }

            ActivityLog.UpdateLog("***", "Mock Server started");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Uninitialize()
        {
            ActivityLog.UpdateLog("***", "Stop Mock Server");

            // Shutdown reverses the Initialize order, closing connections before datalinks.
            ConnectionManager.Uninitialize();
            DatalinkManager.Uninitialize();

            // unregister the channel.
            ChannelServices.UnregisterChannel(channel);
            // Cleared so the instance no longer holds the unregistered channel.
            channel = null;

            // Written before logging is switched off so this final message is still recorded.
            ActivityLog.UpdateLog("***", "Stop Activity Logging");

            // Disable Activity logging
            ActivityLog.EnableActivityLog(false);
        }

        #endregion

        #endregion
    }
}
