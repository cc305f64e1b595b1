/*
 * Simulates a measurement by running the subclass's DoMeasurement on its own thread. Start marks
 * the run under lock(this), records the start time and launches the thread. The subclass paces
 * itself with WaitForNextMeasurement, then clears running and calls MeasurementEnded. Stop signals
 * quitHandle and joins the thread. GetHardwareSetup and ProcessHardwareData do not work on this
 * object: they build a real measurement through SimulatedHardware.CreateRealMeasurement for
 * GetInterfaceType, copy its settings or event handlers across, and hand the call on to it.
 */
using System;
using System.Threading;
using ZenveNo.GeneralHardware;
using System.Xml;
using System.IO;
using ZenveNo.StandardCommunication;
using System.Reflection;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Common.TitanHardware.Sync;

namespace ZALNERO.Titan.Common.Simulated
{
    internal abstract class MeasurementBase : IMeasurement, ISyncMeasurement
    {
        /// <summary>
        /// Created by each Start and joined by Stop; it stays null until the first Start.
        /// </summary>
        private Thread measurementThread;
        /// <summary>
        /// The base time for WaitForNextMeasurement, so each wait targets an offset from the run's
        /// start and not from the previous call.
        /// </summary>
        private DateTime startTime;
        protected ManualResetEvent quitHandle = new ManualResetEvent(false);
        protected TitanHardware.IHardware hardware;
        /// <summary>
        /// Read and written under lock(this). The subclass clears it when its DoMeasurement
        /// finishes.
        /// </summary>
        protected volatile bool running;
        /// <summary>
        /// When true, WaitForNextMeasurement returns at once and the run is not paced to the clock.
        /// </summary>
        protected bool syncMode;

        public MeasurementBase(TitanHardware.IHardware hardware)
        {
            this.hardware = hardware;
        }

        #region IMeasurement Members

        public abstract int MeasurementId { get; }

        public bool Running
        {
            get
            {
                // Takes the same lock that Start and the subclasses use when they set or clear the
                // flag.
                lock(this)
                    return running;
            }
        }

        public abstract bool GetFeatureSupported(string name);

        public abstract Type GetInterfaceType { get; }

        public void Start()
        {
            // The connection check comes before the lock, so a disconnected device throws even
            // when a run is active.
            if(!hardware.Connected)
                throw new HardwareNotConnectedException();

            // Testing and setting running inside one lock makes a second concurrent Start throw
            // MeasurementRunningException and not launch another thread.
            lock(this)
            {
                if(running)
                    throw new MeasurementRunningException();

                hardware.RunningMeasurement = this;

                running = true;
            }

            // Reset before the thread starts, so pacing offsets count from this Start.
            ResetStartTime();

            // Clears a signal left by an earlier Stop; without it the new run would see quit and
            // end at its first wait.
            quitHandle.Reset();
            measurementThread = new Thread(DoMeasurement);
            measurementThread.Name = "Simulation measurement thread";
            measurementThread.Start();
        }

        public void Stop()
        {
            // If nothing was ever started, this only sets the handle, and the next Start resets
            // it.
            if(!quitHandle.Set())
                throw new Exception("Error setting quit event.");
            // Join blocks until DoMeasurement returns, so the subclass's end-of-run events have
            // fired before Stop returns.
            if(measurementThread != null)
                measurementThread.Join();
        }

        public event EndMeasurementDelegate EndMeasurement;

        public void GetHardwareSetup(IStandardCommunication comm)
        {
            XmlDocument doc = XmlHelper.CreateDocument("Measurement");
            XmlElement elem = doc.DocumentElement;
            elem.SetAttribute("Type", this.GetInterfaceType.FullName);

            MethodInfo sm = typeof(SimulatedHardware).GetMethod("CreateRealMeasurement");
            System.Type type = GetInterfaceType;
            MethodInfo sm2 = sm.MakeGenericMethod(type);
            TitanHardware.MeasurementBase realMeasurement = (TitanHardware.MeasurementBase)sm2.Invoke(hardware, null);
            BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance;
            // DeclaredOnly limits the copy to properties declared on the interface type itself,
            // not on the interfaces it inherits.
            MemberInfo[] mis = GetInterfaceType.FindMembers(MemberTypes.Property, flags, null, null);
            foreach(var mi in mis)
            {
                PropertyInfo pi = (PropertyInfo)mi;
                // Only properties with both a getter and a setter are copied from this simulated
                // object onto the real one.
                if(pi.CanWrite && pi.CanRead)
                {
                    object val = pi.GetValue(this, null);
                    pi.SetValue(realMeasurement, val, null);
                }
            }

            IMetaFile meta1 = this as IMetaFile;
            IMetaFile meta2 = realMeasurement as IMetaFile;
            if(meta1 != null && meta2 != null)
                meta2.FileId = meta1.FileId;

            realMeasurement.GetHardwareSetup(comm);
        }

        public void ProcessHardwareData(BinaryReader reader)
        {
            MethodInfo sm = typeof(SimulatedHardware).GetMethod("CreateRealMeasurement");
            Type type = GetInterfaceType;
            MethodInfo sm2 = sm.MakeGenericMethod(type);
            // A new real measurement is built on each call, so handlers must be attached to it
            // afresh every time.
            TitanHardware.MeasurementBase realMeasurement = (TitanHardware.MeasurementBase)sm2.Invoke(hardware, null);

            SubscribeEvents(GetInterfaceType, realMeasurement);
            // GetInterfaces lists every interface the type inherits, directly or not, so events
            // declared on any of them are forwarded as well.
            Type[] interfaces = GetInterfaceType.GetInterfaces();
            foreach(Type t in interfaces)
                SubscribeEvents(t, realMeasurement);

            realMeasurement.ProcessHardwareData(reader);
        }
        #endregion

        protected abstract void DoMeasurement();

        protected void MeasurementEnded()
        {
            // Handlers receive 0 as the argument every time.
            if(EndMeasurement != null)
                EndMeasurement(0);
        }

        protected object ReadHardwareSetupValue(BinaryReader reader, System.Type type)
        {
            if(type == typeof(bool))
                return reader.ReadBoolean();
            if(type == typeof(Int16))
                return reader.ReadInt16();
            // Enums are read as four-byte integers, which matches the size GetTypeSize gives for
            // them.
            if(type == typeof(Int32) || type.IsEnum)
                return reader.ReadInt32();
            if(type == typeof(Int64))
                return reader.ReadInt64();
            if(type == typeof(float))
                return reader.ReadSingle();
            if(type == typeof(double))
                return reader.ReadDouble();
            if(type == typeof(Decimal))
                return reader.ReadDecimal();
            // An unknown type consumes no bytes and yields null, whereas GetTypeSize throws for
            // the same type.
            return null;
        }

        protected int GetTypeSize(Type type)
        {
            if(type == typeof(bool))
                return 1;
            if(type == typeof(Int16))
                return 2;
            if(type.IsEnum || type == typeof(Int32))
                return 4;
            if(type == typeof(Int64))
                return 8;
            if(type == typeof(float))
                return 4;
            if(type == typeof(double))
                return 8;
            // Example: a Decimal takes 16 bytes, the amount ReadDecimal consumes.
            if(type == typeof(Decimal))
                return 16;
            throw new ArgumentException("Unknown type");
        }

        protected bool WaitForNextMeasurement(int timeElapsed)
        {
            if(syncMode)
                return true;
            DateTime nextPoint = startTime.AddMilliseconds(timeElapsed);

            // Exit when quit has been signaled or when the
            // wait is over
            if(quitHandle.WaitOne(0, false))
                return false;
            // Polls in 10 ms slices until the target time, so Stop is noticed within about 10 ms.
            // Example: timeElapsed 500 waits until 500 ms after startTime.
            while(DateTime.Now < nextPoint)
                if(quitHandle.WaitOne(10, false))
                    return false;
            return true;
        }

        protected void ResetStartTime()
        {
            startTime = DateTime.Now;
        }

        private void SubscribeEvents(Type type, TitanHardware.MeasurementBase realMeasurement)
        {
            EventInfo[] events = type.GetEvents();
            foreach(EventInfo ei in events)
            {
                // Reads the delegate field that stores the event's handlers on this object, so the
                // handlers can be copied.
                FieldInfo fi = GetEventField(this.GetType(), ei);
                MethodInfo mi = ei.EventHandlerType.GetMethod("GetInvocationList");
                object val = fi.GetValue(this);
                // A null field means that event has no subscribers, so nothing is added.
                if(val != null)
                {
                    Delegate[] invL = (Delegate[])mi.Invoke(val, null);
                    foreach(Delegate t in invL)
                        ei.AddEventHandler(realMeasurement, t);
                }
            }
        }

        /// <summary>
        /// Gets a FieldInfo for a member of a class thru reflection. If not found
        /// looks in the base classes.
        /// </summary>
        /// <param name="type">Type</param>
        /// <param name="ei">The event.</param>
        /// <returns>FieldInfo for the member.</returns>
        private FieldInfo GetEventField(Type type, EventInfo ei)
        {
            // Reached once the search passes the top of the class hierarchy without finding a
            // matching field.
            if(type == null)
                throw new System.MissingFieldException();

            // Get the proper FieldInfo and assign it to its property. An event with its own add
            // and remove keeps its handlers in a field of another name: the class's one field of
            // the event's delegate type.
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            FieldInfo fi = type.GetField(ei.Name, flags);
            if(fi == null)
                fi = Array.Find(type.GetFields(flags), field => field.FieldType == ei.EventHandlerType);
            if(fi == null)
                return GetEventField(type.BaseType, ei);
            else
                return fi;
        }
    }
}
