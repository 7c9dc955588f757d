/*
 * Connects a control-system module to a BluOS player group. Ten single-purpose push inputs and a
 * 32-wide player selection array send commands into one shared BluOSGroup instance, and a callback
 * from that instance writes group state back to the outputs. LogosSplusInitialize builds every
 * input, output and parameter, registers each with the base class and attaches the push and
 * release handlers. LogosSimplSharpInitialize creates the group object, and FunctionMain then
 * wires the callback and starts the group with the name-or-IP and zone parameters. Selection
 * inputs are 1-based on the module side but reach the group as 0-based player numbers, and the
 * membership outputs apply the same offset in reverse.
 */
using System;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;
using Amib.Threading;
using Ultamation.SimplSharp.BluOS;
namespace UserModule_BLUOS_PLAYER_GROUPING_V1_1_0
{
    public class UserModuleClass_BLUOS_PLAYER_GROUPING_V1_1_0 : SplusObject
    {
        /// <summary>
        /// Because the field is static, this one lock is shared by every instance of this module
        /// class in the program, not held per instance.
        /// </summary>
        private static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// The single digital inputs take joins 0 to 9. The selection array starts at 10 and, with
        /// 32 elements, runs from join 10 to join 41.
        /// </summary>
        private const uint CONFIGUREGROUP__DigitalInput__ = 0;
        private const uint DISSOLVEGROUP__DigitalInput__ = 1;
        private const uint GROUPPLAY__DigitalInput__ = 2;
        private const uint GROUPPAUSE__DigitalInput__ = 3;
        private const uint GROUPSKIPFWD__DigitalInput__ = 4;
        private const uint GROUPSKIPBACK__DigitalInput__ = 5;
        private const uint GROUPVOLSTEPUP2DB__DigitalInput__ = 6;
        private const uint GROUPVOLSTEPDOWN2DB__DigitalInput__ = 7;
        private const uint GROUPMUTEON__DigitalInput__ = 8;
        private const uint GROUPMUTEOFF__DigitalInput__ = 9;
        private const uint PLAYERSELECTED__DigitalInput__ = 10;
        /// <summary>
        /// GROUPACTIVE is digital output 0, and the 32 membership outputs follow it at joins 1 to
        /// 32.
        /// </summary>
        private const uint GROUPACTIVE__DigitalOutput__ = 0;
        private const uint PLAYERINGROUP__DigitalOutput__ = 1;
        /// <summary>
        /// Analog and string outputs share one numbering, so size is 0, master is 1 and label is 2.
        /// A new output of either kind needs the next free number.
        /// </summary>
        private const uint GROUPSIZE__POUND____AnalogSerialOutput__ = 0;
        private const uint GROUPMASTER__DOLLAR____AnalogSerialOutput__ = 1;
        private const uint GROUPLABEL__DOLLAR____AnalogSerialOutput__ = 2;
        private const uint NAMEORIP__Parameter__ = 10;
        private const uint ZONE__Parameter__ = 11;
        
        DigitalInput CONFIGUREGROUP;
        DigitalInput DISSOLVEGROUP;
        DigitalInput GROUPPLAY;
        DigitalInput GROUPPAUSE;
        DigitalInput GROUPSKIPFWD;
        DigitalInput GROUPSKIPBACK;
        DigitalInput GROUPVOLSTEPUP2DB;
        DigitalInput GROUPVOLSTEPDOWN2DB;
        DigitalInput GROUPMUTEON;
        DigitalInput GROUPMUTEOFF;
        /// <summary>
        /// This is a 1-based array of 32 inputs. Element N selects player N-1 in the group object.
        /// </summary>
        InOutArray<DigitalInput> PLAYERSELECTED;
        DigitalOutput GROUPACTIVE;
        /// <summary>
        /// This is a 1-based array of 32 outputs. Element N shows whether player N-1 is in the
        /// group.
        /// </summary>
        InOutArray<DigitalOutput> PLAYERINGROUP;
        AnalogOutput GROUPSIZE__POUND__;
        StringOutput GROUPMASTER__DOLLAR__;
        StringOutput GROUPLABEL__DOLLAR__;
        UShortParameter ZONE;
        StringParameter NAMEORIP;
        /// <summary>
        /// This is the one group object used by every handler and by the callback. It stays null
        /// until LogosSimplSharpInitialize runs.
        /// </summary>
        private BluOSGroup G_BLUOS;
        private SplusNVRAM _SplusNVRAM;
        /// <summary>
        /// Runs when any of the 32 selection inputs rises. GetLastModifiedArrayIndex gives the
        /// 1-based position of the input that changed: pushing input 3 gives Z = 3, so AddPlayer
        /// receives 2. All 32 inputs share this one handler, which is why the index is read from
        /// the event and not fixed. Any exception is passed to ObjectCatchHandler, and
        /// ObjectFinallyHandler runs on every path.
        /// </summary>
        object PLAYERSELECTED_OnPush_0(object __EventInfo__)
        {
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                ushort Z = 0;
                
                
                __context__.SourceCodeLine = 104;
                Z = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
                __context__.SourceCodeLine = 105;
                G_BLUOS . AddPlayer (  (ushort) ( (Z - 1) ) ) ; 
                
                
            }
            catch(System.Exception __e__) { ObjectCatchHandler(__e__); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Mirrors the push handler on the falling edge: releasing input 3 calls RemovePlayer(2). Each
    /// player's add and remove calls therefore follow the rise and fall of its own input.
    /// </summary>
    object PLAYERSELECTED_OnRelease_1(object __EventInfo__)
    {
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            ushort Z = 0;
            
            
            __context__.SourceCodeLine = 111;
            Z = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
            __context__.SourceCodeLine = 112;
            G_BLUOS . RemovePlayer (  (ushort) ( (Z - 1) ) ) ; 
            
            
        }
        catch(System.Exception __e__) { ObjectCatchHandler(__e__); }
        finally { ObjectFinallyHandler( __SignalEventArg__ ); }
        return this;
        
    }
    
/// <summary>
/// AddPlayer and RemovePlayer are the only way this module passes player choices to the group
/// object. The selection inputs therefore need to be set before this push. ConfigureGroup itself
/// takes no arguments.
/// </summary>
object CONFIGUREGROUP_OnPush_2(object __EventInfo__)
{
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 117;
        G_BLUOS . ConfigureGroup ( ) ; 
        
        
    }
    catch(System.Exception __e__) { ObjectCatchHandler(__e__); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Only a push is handled, so releasing the input sends nothing. DissolveGroup takes no arguments
/// and does not depend on the selection inputs here.
/// </summary>
object DISSOLVEGROUP_OnPush_3(object __EventInfo__)
{
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 122;
        G_BLUOS . DissolveGroup ( ) ; 
        
        
    }
    catch(System.Exception __e__) { ObjectCatchHandler(__e__); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// The transport handlers act on the rising edge only. A push makes exactly one call, and holding
/// the input does not repeat it.
/// </summary>
object GROUPPLAY_OnPush_4(object __EventInfo__)
{
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 128;
        G_BLUOS . Play ( ) ; 
        
        
    }
    catch(System.Exception __e__) { ObjectCatchHandler(__e__); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object GROUPPAUSE_OnPush_5(object __EventInfo__)
{
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 129;
        G_BLUOS . Pause ( ) ; 
        
        
    }
    catch(System.Exception __e__) { ObjectCatchHandler(__e__); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object GROUPSKIPFWD_OnPush_6(object __EventInfo__)
{
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 130;
        G_BLUOS . SkipFwd ( ) ; 
        
        
    }
    catch(System.Exception __e__) { ObjectCatchHandler(__e__); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object GROUPSKIPBACK_OnPush_7(object __EventInfo__)
{
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 131;
        G_BLUOS . SkipBack ( ) ; 
        
        
    }
    catch(System.Exception __e__) { ObjectCatchHandler(__e__); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Only OnDigitalPush is registered for this input. Holding it high therefore gives a single VolUp
/// call per push, not a repeating ramp.
/// </summary>
object GROUPVOLSTEPUP2DB_OnPush_8(object __EventInfo__)
{
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 132;
        G_BLUOS . VolUp ( ) ; 
        
        
    }
    catch(System.Exception __e__) { ObjectCatchHandler(__e__); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// The down step follows the same single-call-per-push rule as the up step.
/// </summary>
object GROUPVOLSTEPDOWN2DB_OnPush_9(object __EventInfo__)
{
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 133;
        G_BLUOS . VolDown ( ) ; 
        
        
    }
    catch(System.Exception __e__) { ObjectCatchHandler(__e__); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Passes 1 here, while GROUPMUTEOFF passes 0. On and off are sent as explicit values on separate
/// inputs, not as a toggle.
/// </summary>
object GROUPMUTEON_OnPush_10(object __EventInfo__)
{
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 134;
        G_BLUOS . Mute ( 1) ; 
        
        
    }
    catch(System.Exception __e__) { ObjectCatchHandler(__e__); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

object GROUPMUTEOFF_OnPush_11(object __EventInfo__)
{
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 135;
        G_BLUOS . Mute ( 0) ; 
        
        
    }
    catch(System.Exception __e__) { ObjectCatchHandler(__e__); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// This is the callback assigned to BluOSGroup.UpdateGroupInformation in FunctionMain. It copies
/// the master, name, active flag and size to the outputs, then refreshes all 32 membership outputs.
/// It is entered from the library rather than from an input event, which is why it uses the
/// delegate form of thread start code. It has no catch, so an exception goes back to the caller
/// after ObjectFinallyHandler runs.
/// </summary>
public void ONUPDATEGROUP (  ) 
    { 
    ushort I = 0;
    
    CrestronString TEMPSTR;
    // This holds up to 255 ASCII characters. The same variable is reused for both the master and
    // the name text.
    TEMPSTR  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 255, this );
    
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 141;
        // The group's values are cast to CrestronString before UpdateValue, because that is the
        // form the string outputs are written with here.
        TEMPSTR  = (CrestronString) ( G_BLUOS.GroupMaster ) ; 
        __context__.SourceCodeLine = 142;
        GROUPMASTER__DOLLAR__  .UpdateValue ( TEMPSTR  ) ; 
        __context__.SourceCodeLine = 143;
        TEMPSTR  = (CrestronString) ( G_BLUOS.GroupName ) ; 
        __context__.SourceCodeLine = 144;
        GROUPLABEL__DOLLAR__  .UpdateValue ( TEMPSTR  ) ; 
        __context__.SourceCodeLine = 145;
        // The active flag is written as a ushort onto a digital output, and the size onto the
        // analog output.
        GROUPACTIVE  .Value = (ushort) ( G_BLUOS.GroupIsActive ) ; 
        __context__.SourceCodeLine = 146;
        GROUPSIZE__POUND__  .Value = (ushort) ( G_BLUOS.GroupSize ) ; 
        __context__.SourceCodeLine = 148;
        ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
        ushort __FN_FOREND_VAL__1 = (ushort)32; 
        int __FN_FORSTEP_VAL__1 = (int)1; 
        for ( I  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I  >= __FN_FORSTART_VAL__1) && (I  <= __FN_FOREND_VAL__1) ) : ( (I  <= __FN_FORSTART_VAL__1) && (I  >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
            { 
            __context__.SourceCodeLine = 150;
            PLAYERINGROUP [ I] . Value = (ushort) ( G_BLUOS.IsPlayerInGroup( (ushort) (I - 1) ) ) ; 
            __context__.SourceCodeLine = 148;
            } 
        
        
    }
    finally { ObjectFinallyHandler(); }
    }
    
/// <summary>
/// The master output shows "Unknown" until the first callback replaces it. The delegate is assigned
/// before Initialise, so any update the group raises from Initialise onward reaches ONUPDATEGROUP.
/// Swapping these two steps could lose such updates. NAMEORIP is converted to a plain string and
/// ZONE is passed as a ushort.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusFunctionMainStartCode();
        
        __context__.SourceCodeLine = 160;
        GROUPMASTER__DOLLAR__  .UpdateValue ( "Unknown"  ) ; 
        __context__.SourceCodeLine = 162;
        G_BLUOS . UpdateGroupInformation = (Ultamation.SimplSharp.BluOS.BluOSGroup.SPlusDelegate)ONUPDATEGROUP;
        __context__.SourceCodeLine = 163;
        G_BLUOS . Initialise ( NAMEORIP .ToSimplSharpString() ,  (ushort) ( ZONE.Value ) ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(); }
    // The argument is returned unchanged, whether startup succeeded or an exception was caught.
    return __obj__;
    
}


/// <summary>
/// Builds each signal with its join constant and adds it to the matching base-class list. Handlers
/// are attached only after every input exists, and NVRAM is set up at the end.
/// </summary>
public override void LogosSplusInitialize()
{
    _SplusNVRAM = new SplusNVRAM( this );
    
    CONFIGUREGROUP = new Crestron.Logos.SplusObjects.DigitalInput( CONFIGUREGROUP__DigitalInput__, this );
    m_DigitalInputList.Add( CONFIGUREGROUP__DigitalInput__, CONFIGUREGROUP );
    
    DISSOLVEGROUP = new Crestron.Logos.SplusObjects.DigitalInput( DISSOLVEGROUP__DigitalInput__, this );
    m_DigitalInputList.Add( DISSOLVEGROUP__DigitalInput__, DISSOLVEGROUP );
    
    GROUPPLAY = new Crestron.Logos.SplusObjects.DigitalInput( GROUPPLAY__DigitalInput__, this );
    m_DigitalInputList.Add( GROUPPLAY__DigitalInput__, GROUPPLAY );
    
    GROUPPAUSE = new Crestron.Logos.SplusObjects.DigitalInput( GROUPPAUSE__DigitalInput__, this );
    m_DigitalInputList.Add( GROUPPAUSE__DigitalInput__, GROUPPAUSE );
    
    GROUPSKIPFWD = new Crestron.Logos.SplusObjects.DigitalInput( GROUPSKIPFWD__DigitalInput__, this );
    m_DigitalInputList.Add( GROUPSKIPFWD__DigitalInput__, GROUPSKIPFWD );
    
    GROUPSKIPBACK = new Crestron.Logos.SplusObjects.DigitalInput( GROUPSKIPBACK__DigitalInput__, this );
    m_DigitalInputList.Add( GROUPSKIPBACK__DigitalInput__, GROUPSKIPBACK );
    
    GROUPVOLSTEPUP2DB = new Crestron.Logos.SplusObjects.DigitalInput( GROUPVOLSTEPUP2DB__DigitalInput__, this );
    m_DigitalInputList.Add( GROUPVOLSTEPUP2DB__DigitalInput__, GROUPVOLSTEPUP2DB );
    
    GROUPVOLSTEPDOWN2DB = new Crestron.Logos.SplusObjects.DigitalInput( GROUPVOLSTEPDOWN2DB__DigitalInput__, this );
    m_DigitalInputList.Add( GROUPVOLSTEPDOWN2DB__DigitalInput__, GROUPVOLSTEPDOWN2DB );
    
    GROUPMUTEON = new Crestron.Logos.SplusObjects.DigitalInput( GROUPMUTEON__DigitalInput__, this );
    m_DigitalInputList.Add( GROUPMUTEON__DigitalInput__, GROUPMUTEON );
    
    GROUPMUTEOFF = new Crestron.Logos.SplusObjects.DigitalInput( GROUPMUTEOFF__DigitalInput__, this );
    m_DigitalInputList.Add( GROUPMUTEOFF__DigitalInput__, GROUPMUTEOFF );
    
    // InOutArray is 1-based, hence i+1. Element i+1 gets join 10+i, and the array's base join 10
    // is passed as the second argument, so element 1 is join 10 and element 32 is join 41.
    PLAYERSELECTED = new InOutArray<DigitalInput>( 32, this );
    for( uint i = 0; i < 32; i++ )
    {
        PLAYERSELECTED[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( PLAYERSELECTED__DigitalInput__ + i, PLAYERSELECTED__DigitalInput__, this );
        m_DigitalInputList.Add( PLAYERSELECTED__DigitalInput__ + i, PLAYERSELECTED[i+1] );
    }
    
    GROUPACTIVE = new Crestron.Logos.SplusObjects.DigitalOutput( GROUPACTIVE__DigitalOutput__, this );
    m_DigitalOutputList.Add( GROUPACTIVE__DigitalOutput__, GROUPACTIVE );
    
    PLAYERINGROUP = new InOutArray<DigitalOutput>( 32, this );
    for( uint i = 0; i < 32; i++ )
    {
        // Membership output i+1 gets join 1+i, so element 32 lands on join 32, just after
        // GROUPACTIVE at 0.
        PLAYERINGROUP[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( PLAYERINGROUP__DigitalOutput__ + i, this );
        m_DigitalOutputList.Add( PLAYERINGROUP__DigitalOutput__ + i, PLAYERINGROUP[i+1] );
    }
    
    GROUPSIZE__POUND__ = new Crestron.Logos.SplusObjects.AnalogOutput( GROUPSIZE__POUND____AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( GROUPSIZE__POUND____AnalogSerialOutput__, GROUPSIZE__POUND__ );
    
    GROUPMASTER__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( GROUPMASTER__DOLLAR____AnalogSerialOutput__, this );
    m_StringOutputList.Add( GROUPMASTER__DOLLAR____AnalogSerialOutput__, GROUPMASTER__DOLLAR__ );
    
    GROUPLABEL__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( GROUPLABEL__DOLLAR____AnalogSerialOutput__, this );
    m_StringOutputList.Add( GROUPLABEL__DOLLAR____AnalogSerialOutput__, GROUPLABEL__DOLLAR__ );
    
    // Parameters have their own numbering and list, separate from inputs and outputs. Their values
    // are read only in FunctionMain.
    ZONE = new UShortParameter( ZONE__Parameter__, this );
    m_ParameterList.Add( ZONE__Parameter__, ZONE );
    
    NAMEORIP = new StringParameter( NAMEORIP__Parameter__, this );
    m_ParameterList.Add( NAMEORIP__Parameter__, NAMEORIP );
    
    // Each of the 32 elements gets its own wrapper, but all of them are bound to the same push
    // handler. That handler recovers which element fired from the event's array index.
    for( uint i = 0; i < 32; i++ )
        PLAYERSELECTED[i+1].OnDigitalPush.Add(new InputChangeHandlerWrapper(PLAYERSELECTED_OnPush_0, false));
    
    // Release wrappers are added the same way, so every selection input reports both edges.
    for( uint i = 0; i < 32; i++ )
        PLAYERSELECTED[i+1].OnDigitalRelease.Add(new InputChangeHandlerWrapper(PLAYERSELECTED_OnRelease_1, false));
    
            CONFIGUREGROUP.OnDigitalPush.Add(new InputChangeHandlerWrapper(CONFIGUREGROUP_OnPush_2, false));
            DISSOLVEGROUP.OnDigitalPush.Add(new InputChangeHandlerWrapper(DISSOLVEGROUP_OnPush_3, false));
            GROUPPLAY.OnDigitalPush.Add(new InputChangeHandlerWrapper(GROUPPLAY_OnPush_4, false));
            GROUPPAUSE.OnDigitalPush.Add(new InputChangeHandlerWrapper(GROUPPAUSE_OnPush_5, false));
            GROUPSKIPFWD.OnDigitalPush.Add(new InputChangeHandlerWrapper(GROUPSKIPFWD_OnPush_6, false));
            GROUPSKIPBACK.OnDigitalPush.Add(new InputChangeHandlerWrapper(GROUPSKIPBACK_OnPush_7, false));
            GROUPVOLSTEPUP2DB.OnDigitalPush.Add(new InputChangeHandlerWrapper(GROUPVOLSTEPUP2DB_OnPush_8, false));
            GROUPVOLSTEPDOWN2DB.OnDigitalPush.Add(new InputChangeHandlerWrapper(GROUPVOLSTEPDOWN2DB_OnPush_9, false));
            GROUPMUTEON.OnDigitalPush.Add(new InputChangeHandlerWrapper(GROUPMUTEON_OnPush_10, false));
            GROUPMUTEOFF.OnDigitalPush.Add(new InputChangeHandlerWrapper(GROUPMUTEOFF_OnPush_11, false));
            // The NVRAM structure has no fields, so nothing is kept across restarts. It is handed
            // to the base class through the NVRAM property.
            _SplusNVRAM.PopulateCustomAttributeList( true );
            
            NVRAM = _SplusNVRAM;
            
        }
        
/// <summary>
/// Creates the group object that FunctionMain and every handler dereference. It has to exist before
/// any of them runs.
/// </summary>
public override void LogosSimplSharpInitialize()
{
G_BLUOS = new Ultamation.SimplSharp.BluOS.BluOSGroup();

    
}

public UserModuleClass_BLUOS_PLAYER_GROUPING_V1_1_0 (string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType) : base(InstanceName, ReferenceID, nEncodingType) 
    {
    } 
/// <summary>
/// Returns 1 for null and 0 otherwise, giving an integer result in place of a bool.
/// </summary>
public int IsNull (object obj)
    { 
      return (obj == null) ? 1 : 0; 
    }
    
    /// <summary>
    /// This structure has no members. The attribute list populated in LogosSplusInitialize covers
    /// an empty set.
    /// </summary>
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
        
        
        
        
        
    }
    
    /// <summary>
    /// Wraps CEvent so that each boolean result comes back as 1 or 0.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__() : base() {}
        public void Close() { base.Close(); }
        public int Reset() { return base.Reset() ? 1 : 0; }
        public int Set() { return base.Set() ? 1 : 0; }
        /// <summary>
        /// Returns 1 if the event is signalled within timeOutInMs milliseconds, and 0 if the wait
        /// times out.
        /// </summary>
        public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
    }
    /// <summary>
    /// Wraps CMutex the same way, turning the boolean result of WaitForMutex into 1 or 0.
    /// </summary>
    public class __CMutex__ : CMutex
    {
        public __CMutex__() : base() {}
        public void Close() { base.Close(); }
        public void ReleaseMutex() { base.ReleaseMutex(); }
        public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
     }
    
}
}
