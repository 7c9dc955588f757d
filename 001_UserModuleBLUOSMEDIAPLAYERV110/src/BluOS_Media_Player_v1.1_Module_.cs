/*
 * Connects control-system signals to a BluOSClient so that button presses, analog levels and
 * strings drive a media player, and player reports come back as feedback outputs.
 * LogosSplusInitialize builds every input, output and parameter, files each under its index
 * constant, and attaches the push, release and change handlers. LogosSimplSharpInitialize creates
 * the client held in G_BLUOS. FunctionMain raises the offline flag and assigns the client's update
 * delegates to the ON... callbacks, which write state, volume, position and text onto the outputs.
 * The PLAYPAUSE handler reads two of those outputs back, so its choice depends on the last state
 * the client reported.
 */
using System;
using Crestron;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace UserModule_BLUOS_MEDIA_PLAYER_V1_1_0
{
    /// <summary>
    /// Every handler and callback goes through the single client in G_BLUOS. The feedback outputs
    /// are the only record of player state that this class keeps, and the PLAYPAUSE handler
    /// consults them.
    /// </summary>
    public class UserModuleClass_BLUOS_MEDIA_PLAYER_V1_1_0 : SplusObject
    {
        private static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// Index constants that key each signal in the base class's lists. Digital inputs and
        /// digital outputs each count from 0 in their own range, so the same number names different
        /// signals in different lists.
        /// </summary>
        const uint INITIALISE__DigitalInput__ = 0;
        const uint DEBUG__DigitalInput__ = 1;
        const uint PLAY__DigitalInput__ = 2;
        const uint PAUSE__DigitalInput__ = 3;
        const uint PLAYPAUSE__DigitalInput__ = 4;
        const uint SKIP_BACK__DigitalInput__ = 5;
        const uint SKIP_FWD__DigitalInput__ = 6;
        const uint MUTE_ON__DigitalInput__ = 7;
        const uint MUTE_OFF__DigitalInput__ = 8;
        const uint REPEAT_ALL__DigitalInput__ = 9;
        const uint REPEAT_TRACK__DigitalInput__ = 10;
        const uint REPEAT_OFF__DigitalInput__ = 11;
        const uint SHUFFLE_ON__DigitalInput__ = 12;
        const uint SHUFFLE_OFF__DigitalInput__ = 13;
        /// <summary>
        /// Analog and string inputs share one sequence: 0 and 1 for the analog levels, 2 and 3 for
        /// the strings. LogosSplusInitialize still files them in separate lists under these
        /// numbers.
        /// </summary>
        const uint VOLUME__POUND____AnalogSerialInput__ = 0;
        const uint RECALL_PRESET__POUND____AnalogSerialInput__ = 1;
        const uint LANGUAGE_CODE__DOLLAR____AnalogSerialInput__ = 2;
        const uint CRPC_TO_DEVICE__DOLLAR____AnalogSerialInput__ = 3;
        const uint IS_OFFLINE_FB__DigitalOutput__ = 0;
        const uint IS_PLAYING_FB__DigitalOutput__ = 1;
        const uint IS_PAUSED_FB__DigitalOutput__ = 2;
        const uint IS_STOPPED_FB__DigitalOutput__ = 3;
        const uint IS_STREAMING_FB__DigitalOutput__ = 4;
        const uint IS_CONNECTING_FB__DigitalOutput__ = 5;
        const uint VOLUME_IS_FIXED_FB__DigitalOutput__ = 6;
        const uint MUTE_ON_FB__DigitalOutput__ = 7;
        const uint MUTE_OFF_FB__DigitalOutput__ = 8;
        const uint REPEAT_ALL_FB__DigitalOutput__ = 9;
        const uint REPEAT_TRACK_FB__DigitalOutput__ = 10;
        const uint REPEAT_OFF_FB__DigitalOutput__ = 11;
        const uint SHUFFLE_ON_FB__DigitalOutput__ = 12;
        const uint SHUFFLE_OFF_FB__DigitalOutput__ = 13;
        /// <summary>
        /// Outputs likewise share one sequence: analog levels 0 to 3, then string outputs 4 to 10.
        /// </summary>
        const uint VOLUME_FB__POUND____AnalogSerialOutput__ = 0;
        const uint VOLUME_DB_FB__POUND____AnalogSerialOutput__ = 1;
        const uint CURRENT_SECS_FB__POUND____AnalogSerialOutput__ = 2;
        const uint TOTAL_SECS_FB__POUND____AnalogSerialOutput__ = 3;
        const uint PLAYER_NAME__DOLLAR____AnalogSerialOutput__ = 4;
        const uint PLAYER_ICON_URL__DOLLAR____AnalogSerialOutput__ = 5;
        const uint NOW_PLAYING_LINE1__DOLLAR____AnalogSerialOutput__ = 6;
        const uint NOW_PLAYING_LINE2__DOLLAR____AnalogSerialOutput__ = 7;
        const uint NOW_PLAYING_LINE3__DOLLAR____AnalogSerialOutput__ = 8;
        const uint NOW_PLAYING_URL__DOLLAR____AnalogSerialOutput__ = 9;
        const uint CRPC_FROM_DEVICE__DOLLAR____AnalogSerialOutput__ = 10;
        /// <summary>
        /// Parameter indices run from 10 to 14 and key the entries in m_ParameterList.
        /// </summary>
        const uint NAMEORIP__Parameter__ = 10;
        const uint ZONE__Parameter__ = 11;
        const uint CRPCPORT__Parameter__ = 12;
        const uint ADAPTER__Parameter__ = 13;
        const uint LANGUAGE__Parameter__ = 14;
        
        /// <summary>
        /// Digital inputs. Each one acts only on its push edge, except DEBUG, which also has a
        /// release handler.
        /// </summary>
        DigitalInput INITIALISE;
        DigitalInput DEBUG;
        DigitalInput PLAY;
        DigitalInput PAUSE;
        DigitalInput PLAYPAUSE;
        DigitalInput SKIP_BACK;
        DigitalInput SKIP_FWD;
        DigitalInput MUTE_ON;
        DigitalInput MUTE_OFF;
        DigitalInput REPEAT_ALL;
        DigitalInput REPEAT_TRACK;
        DigitalInput REPEAT_OFF;
        DigitalInput SHUFFLE_ON;
        DigitalInput SHUFFLE_OFF;
        /// <summary>
        /// Both analog inputs react to every change and pass the raw level to the client.
        /// </summary>
        AnalogInput VOLUME__POUND__;
        AnalogInput RECALL_PRESET__POUND__;
        /// <summary>
        /// LogosSplusInitialize gives LANGUAGE_CODE a capacity of 4 characters and CRPC_TO_DEVICE a
        /// capacity of 255.
        /// </summary>
        StringInput LANGUAGE_CODE__DOLLAR__;
        StringInput CRPC_TO_DEVICE__DOLLAR__;
        /// <summary>
        /// Feedback outputs are written only by FunctionMain and the ON... callbacks. IS_PLAYING_FB
        /// and IS_STREAMING_FB are also read back by the PLAYPAUSE handler.
        /// </summary>
        DigitalOutput IS_OFFLINE_FB;
        DigitalOutput IS_PLAYING_FB;
        DigitalOutput IS_PAUSED_FB;
        DigitalOutput IS_STOPPED_FB;
        DigitalOutput IS_STREAMING_FB;
        DigitalOutput IS_CONNECTING_FB;
        DigitalOutput VOLUME_IS_FIXED_FB;
        DigitalOutput MUTE_ON_FB;
        DigitalOutput MUTE_OFF_FB;
        DigitalOutput REPEAT_ALL_FB;
        DigitalOutput REPEAT_TRACK_FB;
        DigitalOutput REPEAT_OFF_FB;
        DigitalOutput SHUFFLE_ON_FB;
        DigitalOutput SHUFFLE_OFF_FB;
        AnalogOutput VOLUME_FB__POUND__;
        AnalogOutput VOLUME_DB_FB__POUND__;
        AnalogOutput CURRENT_SECS_FB__POUND__;
        AnalogOutput TOTAL_SECS_FB__POUND__;
        StringOutput PLAYER_NAME__DOLLAR__;
        StringOutput PLAYER_ICON_URL__DOLLAR__;
        StringOutput NOW_PLAYING_LINE1__DOLLAR__;
        StringOutput NOW_PLAYING_LINE2__DOLLAR__;
        StringOutput NOW_PLAYING_LINE3__DOLLAR__;
        StringOutput NOW_PLAYING_URL__DOLLAR__;
        StringOutput CRPC_FROM_DEVICE__DOLLAR__;
        /// <summary>
        /// These parameters are read only in the INITIALISE handler, where they are handed to the
        /// client's Initialise.
        /// </summary>
        StringParameter NAMEORIP;
        UShortParameter ZONE;
        UShortParameter CRPCPORT;
        UShortParameter ADAPTER;
        StringParameter LANGUAGE;
        /// <summary>
        /// The one client shared by all handlers and callbacks. Only LogosSimplSharpInitialize
        /// assigns it, and FunctionMain and every handler dereference it.
        /// </summary>
        Ultamation.SimplSharp.BluOS.BluOSClient G_BLUOS;
        /// <summary>
        /// A 255-character ASCII scratch string shared by the four now-playing text callbacks. Each
        /// callback converts its argument into it, then copies it onto its own output.
        /// </summary>
        CrestronString _TMP;
        /// <summary>
        /// An NVRAM structure with no fields, created in LogosSplusInitialize and handed to the
        /// base class's NVRAM property.
        /// </summary>
        SplusNVRAM _SplusNVRAM;
        /// <summary>
        /// Passes the five parameters to the client's Initialise. The ushort parameters go through
        /// as they are, and the string parameters are converted to SimplSharp strings. No value is
        /// checked here, so an empty NAMEORIP reaches the client unchanged.
        /// </summary>
        object INITIALISE_OnPush_0(Object __EventInfo__)
        
            { 
            // Every input handler follows the same shape. It casts the event args and starts the
            // execution context, then does its work inside try. Any exception goes to
            // ObjectCatchHandler, and ObjectFinallyHandler always runs with the same args.
            // Returning this satisfies the object-returning handler signature.
            SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
                
                __context__.SourceCodeLine = 140;
                // The argument order is CRPCPORT, ADAPTER, NAMEORIP, ZONE, LANGUAGE. The three
                // ushorts are interchangeable to the compiler, so swapping two of them would still
                // compile and pass the wrong values.
                G_BLUOS . Initialise ( (ushort)( CRPCPORT  .Value) , (ushort)( ADAPTER  .Value) , ((CrestronString)NAMEORIP).ToSimplSharpString() , (ushort)( ZONE  .Value) , ((CrestronString)LANGUAGE).ToSimplSharpString() ) ; 
                
            
        }
        catch(System.Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__eDummy0__); }
        return this;
    }
    
/// <summary>
/// Calls Debug(1) before ListDiscoveredDevices, so the listing runs with debugging already switched
/// on.
/// </summary>
object DEBUG_OnPush_1(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 142;
        G_BLUOS . Debug ( (ushort)( 1 ) ) ; 
        __context__.SourceCodeLine = 142;
        G_BLUOS . ListDiscoveredDevices ( ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

/// <summary>
/// The release half of DEBUG calls Debug(0). Debugging therefore stays on only while the input is
/// held high.
/// </summary>
object DEBUG_OnRelease_2(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 143;
        G_BLUOS . Debug ( (ushort)( 0 ) ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

/// <summary>
/// Calls DirectPlay without checking the current state, so pushing PLAY while already playing still
/// makes the call.
/// </summary>
object PLAY_OnPush_3(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 145;
        G_BLUOS . DirectPlay ( ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

object PAUSE_OnPush_4(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 146;
        G_BLUOS . DirectPause ( ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

/// <summary>
/// Toggles from feedback rather than from a query. If IS_PLAYING_FB or IS_STREAMING_FB is high, it
/// calls DirectPause; otherwise it calls DirectPlay. Before any state report both outputs are 0, so
/// the first push plays. States 2, 3 and 5 from ONUPDATEDEVICESTATE (paused, stopped, connecting)
/// also lead to DirectPlay.
/// </summary>
object PLAYPAUSE_OnPush_5(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 148;
        // TestForTrue and BoolToInt only translate between integer truth values and bool. The test
        // is simply the OR of the two outputs.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (Functions.TestForTrue ( ( IS_PLAYING_FB  .Value )) || Functions.TestForTrue ( ( IS_STREAMING_FB  .Value ))) ))  ) ) 
            { 
            __context__.SourceCodeLine = 148;
            G_BLUOS . DirectPause ( ) ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 148;
            G_BLUOS . DirectPlay ( ) ; 
            } 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

object SKIP_BACK_OnPush_6(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 149;
        G_BLUOS . DirectSkipBack ( ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

object SKIP_FWD_OnPush_7(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 150;
        G_BLUOS . DirectSkipFwd ( ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

/// <summary>
/// Mute uses 1 for on and 0 for off. ONUPDATEDEVICEMUTE decodes the same numbers back into the two
/// mute outputs.
/// </summary>
object MUTE_ON_OnPush_8(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 152;
        G_BLUOS . DirectMute ( (ushort)( 1 ) ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

object MUTE_OFF_OnPush_9(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 153;
        G_BLUOS . DirectMute ( (ushort)( 0 ) ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

/// <summary>
/// Repeat codes sent to DirectRepeat are 0 for REPEAT_ALL, 1 for REPEAT_TRACK and 2 for REPEAT_OFF.
/// ONUPDATEDEVICEREPEAT decodes the same numbers into its three outputs, so the two sides must
/// change together.
/// </summary>
object REPEAT_ALL_OnPush_10(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 155;
        G_BLUOS . DirectRepeat ( (ushort)( 0 ) ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

object REPEAT_TRACK_OnPush_11(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 156;
        G_BLUOS . DirectRepeat ( (ushort)( 1 ) ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

object REPEAT_OFF_OnPush_12(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 157;
        G_BLUOS . DirectRepeat ( (ushort)( 2 ) ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

/// <summary>
/// Shuffle uses 1 for on and 0 for off, matching what ONUPDATEDEVICESHUFFLE decodes.
/// </summary>
object SHUFFLE_ON_OnPush_13(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 159;
        G_BLUOS . DirectShuffle ( (ushort)( 1 ) ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

object SHUFFLE_OFF_OnPush_14(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 160;
        G_BLUOS . DirectShuffle ( (ushort)( 0 ) ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

/// <summary>
/// Runs on every change of the VOLUME level and forwards UshortValue unscaled. A ramp therefore
/// makes one DirectVolume call per level change, and this handler applies no range check.
/// </summary>
object VOLUME__POUND___OnChange_15(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 162;
        G_BLUOS . DirectVolume ( (ushort)( VOLUME__POUND__  .UshortValue) ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

/// <summary>
/// Forwards the analog value as the preset number on each change. A value of 0 is passed through
/// like any other.
/// </summary>
object RECALL_PRESET__POUND___OnChange_16(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 164;
        G_BLUOS . RecallPreset ( (ushort)( RECALL_PRESET__POUND__  .UshortValue) ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

/// <summary>
/// Passes each incoming CRPC_TO_DEVICE string to CrpcMessageIn. Messages going the other way arrive
/// through CRPCMESSAGEOUTCALLBACK and leave on CRPC_FROM_DEVICE.
/// </summary>
object CRPC_TO_DEVICE__DOLLAR___OnChange_17(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 166;
        G_BLUOS . CrpcMessageIn ( ((CrestronString)CRPC_TO_DEVICE__DOLLAR__).ToSimplSharpString() ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

/// <summary>
/// Calls SetLanguage at runtime. It is separate from the LANGUAGE parameter, which is read only
/// when INITIALISE is pushed.
/// </summary>
object LANGUAGE_CODE__DOLLAR___OnChange_18(Object __EventInfo__)
{
    SignalEventArgs __eDummy0__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eDummy0__);
        
        __context__.SourceCodeLine = 168;
        G_BLUOS . SetLanguage ( ((CrestronString)LANGUAGE_CODE__DOLLAR__).ToSimplSharpString() ) ; 
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__eDummy0__); }
    return this;
}

/// <summary>
/// FunctionMain registers this as the client's CrpcMessageOut delegate. It copies the message into
/// a local 255-character ASCII string and drives CRPC_FROM_DEVICE with it. Like the other callbacks
/// it has a finally but no catch, so an exception thrown here propagates back to whatever invoked
/// the delegate.
/// </summary>
public void CRPCMESSAGEOUTCALLBACK (  SimplSharpString CRPCOUT ) 
    { 
    CrestronString  _SplusLocalString0__CRPCOUT__DOLLAR__  = new CrestronString (  CrestronStringEncoding.eEncodingASCII, 255, this );
    
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 173;
        _SplusLocalString0__CRPCOUT__DOLLAR__  = CRPCOUT.ToString() ; 
        __context__.SourceCodeLine = 174;
        CRPC_FROM_DEVICE__DOLLAR__  .UpdateValue ( _SplusLocalString0__CRPCOUT__DOLLAR__  ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Inverts the connection status into IS_OFFLINE_FB: STATUS 1 gives 0 and STATUS 0 gives 1. The
/// subtraction expects only 0 or 1. FunctionMain sets the flag to 1 beforehand, so the module reads
/// offline until the client first reports.
/// </summary>
public void ONUPDATECONNECTIONSTATUS (  ushort STATUS ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 177;
        IS_OFFLINE_FB  .Value = (ushort) ( (1 - STATUS) ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Ignores the STATE argument and reads SpPlayerName and SpPlayerIconUrl straight from the client.
/// Each value passes through one reused local 255-character string onto PLAYER_NAME and
/// PLAYER_ICON_URL.
/// </summary>
public void ONUPDATEDEVICEINFO (  ushort STATE ) 
    { 
    CrestronString  _SplusLocalString0__VAR__DOLLAR__  = new CrestronString (  CrestronStringEncoding.eEncodingASCII, 255, this );
    
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 182;
        _SplusLocalString0__VAR__DOLLAR__  = G_BLUOS . SpPlayerName.ToString() ; 
        __context__.SourceCodeLine = 183;
        PLAYER_NAME__DOLLAR__  .UpdateValue ( _SplusLocalString0__VAR__DOLLAR__  ) ; 
        __context__.SourceCodeLine = 184;
        _SplusLocalString0__VAR__DOLLAR__  = G_BLUOS . SpPlayerIconUrl.ToString() ; 
        __context__.SourceCodeLine = 185;
        PLAYER_ICON_URL__DOLLAR__  .UpdateValue ( _SplusLocalString0__VAR__DOLLAR__  ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Decodes one state code into five mutually exclusive outputs: 1 playing, 2 paused, 3 stopped, 4
/// streaming, 5 connecting. With STATE 4, only IS_STREAMING_FB goes high. Any value outside 1 to 5,
/// such as 0, drives all five low. These outputs drive the PLAYPAUSE toggle.
/// </summary>
public void ONUPDATEDEVICESTATE (  ushort STATE ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 190;
        IS_PLAYING_FB  .Value = (ushort) ( Functions.BoolToInt ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATE == 1)) ) ) ) ; 
        __context__.SourceCodeLine = 191;
        IS_PAUSED_FB  .Value = (ushort) ( Functions.BoolToInt ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATE == 2)) ) ) ) ; 
        __context__.SourceCodeLine = 192;
        IS_STOPPED_FB  .Value = (ushort) ( Functions.BoolToInt ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATE == 3)) ) ) ) ; 
        __context__.SourceCodeLine = 193;
        IS_STREAMING_FB  .Value = (ushort) ( Functions.BoolToInt ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATE == 4)) ) ) ) ; 
        __context__.SourceCodeLine = 194;
        IS_CONNECTING_FB  .Value = (ushort) ( Functions.BoolToInt ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATE == 5)) ) ) ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Writes the level to VOLUME_FB unchanged; this callback does no scaling.
/// </summary>
public void ONUPDATEDEVICEVOLUME (  ushort VAL ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 196;
        VOLUME_FB__POUND__  .Value = (ushort) ( VAL ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Passes the value through unchanged; this callback does no conversion.
/// </summary>
public void ONUPDATEDEVICEVOLUMEDB (  ushort VAL ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 197;
        VOLUME_DB_FB__POUND__  .Value = (ushort) ( VAL ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Writes STATE to VOLUME_IS_FIXED_FB as given.
/// </summary>
public void ONUPDATEDEVICEVOLUMEFIXED (  ushort STATE ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 198;
        VOLUME_IS_FIXED_FB  .Value = (ushort) ( STATE ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// MUTE_ON_FB gets STATE and MUTE_OFF_FB gets its complement. STATE 1 gives on 1 and off 0, and
/// STATE 0 gives the reverse. Like the connection callback, this expects STATE to be 0 or 1.
/// </summary>
public void ONUPDATEDEVICEMUTE (  ushort STATE ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 199;
        MUTE_ON_FB  .Value = (ushort) ( STATE ) ; 
        __context__.SourceCodeLine = 199;
        MUTE_OFF_FB  .Value = (ushort) ( (1 - STATE) ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Decodes 0 as all, 1 as track and 2 as off, the same codes the REPEAT handlers send. Any other
/// value clears all three outputs.
/// </summary>
public void ONUPDATEDEVICEREPEAT (  ushort STATE ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 202;
        REPEAT_ALL_FB  .Value = (ushort) ( Functions.BoolToInt ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATE == 0)) ) ) ) ; 
        __context__.SourceCodeLine = 203;
        REPEAT_TRACK_FB  .Value = (ushort) ( Functions.BoolToInt ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATE == 1)) ) ) ) ; 
        __context__.SourceCodeLine = 204;
        REPEAT_OFF_FB  .Value = (ushort) ( Functions.BoolToInt ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATE == 2)) ) ) ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Uses the same pairing as mute: STATE goes to SHUFFLE_ON_FB and 1 - STATE to SHUFFLE_OFF_FB, so 1
/// and 0 are the expected values.
/// </summary>
public void ONUPDATEDEVICESHUFFLE (  ushort STATE ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 206;
        SHUFFLE_ON_FB  .Value = (ushort) ( STATE ) ; 
        __context__.SourceCodeLine = 206;
        SHUFFLE_OFF_FB  .Value = (ushort) ( (1 - STATE) ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Passes the value to CURRENT_SECS_FB unchanged. As a ushort it cannot exceed 65535.
/// </summary>
public void ONUPDATEDEVICEPOSITION (  ushort VAL ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 207;
        CURRENT_SECS_FB__POUND__  .Value = (ushort) ( VAL ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Passes the value to TOTAL_SECS_FB unchanged, with the same 65535 ceiling.
/// </summary>
public void ONUPDATEDEVICELENGTH (  ushort VAL ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 208;
        TOTAL_SECS_FB__POUND__  .Value = (ushort) ( VAL ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Converts into the shared _TMP field rather than a local, so all four text callbacks share one
/// buffer between conversion and output.
/// </summary>
public void ONUPDATEDEVICELINE1 (  SimplSharpString STR ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 210;
        _TMP = ((SimplSharpString)STR).ToString(); 
        __context__.SourceCodeLine = 210;
        NOW_PLAYING_LINE1__DOLLAR__  .UpdateValue ( _TMP  ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

public void ONUPDATEDEVICELINE2 (  SimplSharpString STR ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 211;
        _TMP = ((SimplSharpString)STR).ToString(); 
        __context__.SourceCodeLine = 211;
        NOW_PLAYING_LINE2__DOLLAR__  .UpdateValue ( _TMP  ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

public void ONUPDATEDEVICELINE3 (  SimplSharpString STR ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 212;
        _TMP = ((SimplSharpString)STR).ToString(); 
        __context__.SourceCodeLine = 212;
        NOW_PLAYING_LINE3__DOLLAR__  .UpdateValue ( _TMP  ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// The URL text leaves on NOW_PLAYING_URL through the same shared buffer.
/// </summary>
public void ONUPDATEDEVICEURL (  SimplSharpString STR ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        __context__.SourceCodeLine = 213;
        _TMP = ((SimplSharpString)STR).ToString(); 
        __context__.SourceCodeLine = 213;
        NOW_PLAYING_URL__DOLLAR__  .UpdateValue ( _TMP  ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Marks the player offline, then assigns every client delegate to its callback. It relies on
/// G_BLUOS having been created by LogosSimplSharpInitialize.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusFunctionMainStartCode();
        
        __context__.SourceCodeLine = 221;
        // Offline is set before the status delegate is attached, so the output has a defined value
        // even if the client never reports.
        IS_OFFLINE_FB  .Value = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 224;
        
            {
            __context__.SourceCodeLine = 224;
            // Until each assignment runs, the matching client report has no route to an output.
            // Integer reports use SPlusIntegerDelegate.
            G_BLUOS . UpdateConnectionState = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusIntegerDelegate( ONUPDATECONNECTIONSTATUS ) ;  
            }
            
        __context__.SourceCodeLine = 227;
        
            {
            __context__.SourceCodeLine = 227;
            // Outgoing CRPC messages use the string delegate type, which routes them to
            // CRPCMESSAGEOUTCALLBACK.
            G_BLUOS . CrpcMessageOut = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusStringDelegate( CRPCMESSAGEOUTCALLBACK ) ;  
            }
            
        __context__.SourceCodeLine = 230;
        
            {
            __context__.SourceCodeLine = 230;
            // This integer delegate only triggers the callback, which then reads the name and icon
            // properties back from the client.
            G_BLUOS . UpdateDeviceInfo = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusIntegerDelegate( ONUPDATEDEVICEINFO ) ;  
            }
            
        __context__.SourceCodeLine = 231;
        
            {
            __context__.SourceCodeLine = 231;
            G_BLUOS . UpdateDeviceState = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusIntegerDelegate( ONUPDATEDEVICESTATE ) ;  
            }
            
        __context__.SourceCodeLine = 233;
        
            {
            __context__.SourceCodeLine = 233;
            G_BLUOS . UpdateDeviceVolume = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusIntegerDelegate( ONUPDATEDEVICEVOLUME ) ;  
            }
            
        __context__.SourceCodeLine = 234;
        
            {
            __context__.SourceCodeLine = 234;
            G_BLUOS . UpdateDeviceVolumeDb = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusIntegerDelegate( ONUPDATEDEVICEVOLUMEDB ) ;  
            }
            
        __context__.SourceCodeLine = 235;
        
            {
            __context__.SourceCodeLine = 235;
            G_BLUOS . UpdateDeviceVolumeFixed = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusIntegerDelegate( ONUPDATEDEVICEVOLUMEFIXED ) ;  
            }
            
        __context__.SourceCodeLine = 236;
        
            {
            __context__.SourceCodeLine = 236;
            G_BLUOS . UpdateDeviceMute = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusIntegerDelegate( ONUPDATEDEVICEMUTE ) ;  
            }
            
        __context__.SourceCodeLine = 238;
        
            {
            __context__.SourceCodeLine = 238;
            G_BLUOS . UpdateDeviceRepeat = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusIntegerDelegate( ONUPDATEDEVICEREPEAT ) ;  
            }
            
        __context__.SourceCodeLine = 239;
        
            {
            __context__.SourceCodeLine = 239;
            G_BLUOS . UpdateDeviceShuffle = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusIntegerDelegate( ONUPDATEDEVICESHUFFLE ) ;  
            }
            
        __context__.SourceCodeLine = 240;
        
            {
            __context__.SourceCodeLine = 240;
            G_BLUOS . UpdateDevicePosition = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusIntegerDelegate( ONUPDATEDEVICEPOSITION ) ;  
            }
            
        __context__.SourceCodeLine = 241;
        
            {
            __context__.SourceCodeLine = 241;
            G_BLUOS . UpdateDeviceLength = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusIntegerDelegate( ONUPDATEDEVICELENGTH ) ;  
            }
            
        __context__.SourceCodeLine = 243;
        
            {
            __context__.SourceCodeLine = 243;
            // The four text delegates all land in callbacks that share _TMP.
            G_BLUOS . UpdateDeviceLine1 = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusStringDelegate( ONUPDATEDEVICELINE1 ) ;  
            }
            
        __context__.SourceCodeLine = 244;
        
            {
            __context__.SourceCodeLine = 244;
            G_BLUOS . UpdateDeviceLine2 = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusStringDelegate( ONUPDATEDEVICELINE2 ) ;  
            }
            
        __context__.SourceCodeLine = 245;
        
            {
            __context__.SourceCodeLine = 245;
            G_BLUOS . UpdateDeviceLine3 = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusStringDelegate( ONUPDATEDEVICELINE3 ) ;  
            }
            
        __context__.SourceCodeLine = 246;
        
            {
            __context__.SourceCodeLine = 246;
            G_BLUOS . UpdateDeviceUrl = new Ultamation.SimplSharp.BluOS.BluOSClient.SPlusStringDelegate( ONUPDATEDEVICEURL ) ;  
            }
            
        
        
    }
    catch(System.Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(); }
    return __obj__;
    }
    
/// <summary>
/// Builds each signal with its index constant and registers it in the base class's list under that
/// same index, so the constant and the key must agree. It then attaches the input handlers and
/// hands the NVRAM structure to the base class.
/// </summary>
public override void LogosSplusInitialize()
{
    _SplusNVRAM = new SplusNVRAM( this );
    _TMP = new CrestronString( CrestronStringEncoding.eEncodingASCII, 255, this );
    INITIALISE = new Crestron.Logos.SplusObjects.DigitalInput( INITIALISE__DigitalInput__, this );
    m_DigitalInputList.Add( INITIALISE__DigitalInput__, INITIALISE );
    
    DEBUG = new Crestron.Logos.SplusObjects.DigitalInput( DEBUG__DigitalInput__, this );
    m_DigitalInputList.Add( DEBUG__DigitalInput__, DEBUG );
    
    PLAY = new Crestron.Logos.SplusObjects.DigitalInput( PLAY__DigitalInput__, this );
    m_DigitalInputList.Add( PLAY__DigitalInput__, PLAY );
    
    PAUSE = new Crestron.Logos.SplusObjects.DigitalInput( PAUSE__DigitalInput__, this );
    m_DigitalInputList.Add( PAUSE__DigitalInput__, PAUSE );
    
    PLAYPAUSE = new Crestron.Logos.SplusObjects.DigitalInput( PLAYPAUSE__DigitalInput__, this );
    m_DigitalInputList.Add( PLAYPAUSE__DigitalInput__, PLAYPAUSE );
    
    SKIP_BACK = new Crestron.Logos.SplusObjects.DigitalInput( SKIP_BACK__DigitalInput__, this );
    m_DigitalInputList.Add( SKIP_BACK__DigitalInput__, SKIP_BACK );
    
    SKIP_FWD = new Crestron.Logos.SplusObjects.DigitalInput( SKIP_FWD__DigitalInput__, this );
    m_DigitalInputList.Add( SKIP_FWD__DigitalInput__, SKIP_FWD );
    
    MUTE_ON = new Crestron.Logos.SplusObjects.DigitalInput( MUTE_ON__DigitalInput__, this );
    m_DigitalInputList.Add( MUTE_ON__DigitalInput__, MUTE_ON );
    
    MUTE_OFF = new Crestron.Logos.SplusObjects.DigitalInput( MUTE_OFF__DigitalInput__, this );
    m_DigitalInputList.Add( MUTE_OFF__DigitalInput__, MUTE_OFF );
    
    REPEAT_ALL = new Crestron.Logos.SplusObjects.DigitalInput( REPEAT_ALL__DigitalInput__, this );
    m_DigitalInputList.Add( REPEAT_ALL__DigitalInput__, REPEAT_ALL );
    
    REPEAT_TRACK = new Crestron.Logos.SplusObjects.DigitalInput( REPEAT_TRACK__DigitalInput__, this );
    m_DigitalInputList.Add( REPEAT_TRACK__DigitalInput__, REPEAT_TRACK );
    
    REPEAT_OFF = new Crestron.Logos.SplusObjects.DigitalInput( REPEAT_OFF__DigitalInput__, this );
    m_DigitalInputList.Add( REPEAT_OFF__DigitalInput__, REPEAT_OFF );
    
    SHUFFLE_ON = new Crestron.Logos.SplusObjects.DigitalInput( SHUFFLE_ON__DigitalInput__, this );
    m_DigitalInputList.Add( SHUFFLE_ON__DigitalInput__, SHUFFLE_ON );
    
    SHUFFLE_OFF = new Crestron.Logos.SplusObjects.DigitalInput( SHUFFLE_OFF__DigitalInput__, this );
    m_DigitalInputList.Add( SHUFFLE_OFF__DigitalInput__, SHUFFLE_OFF );
    
    IS_OFFLINE_FB = new Crestron.Logos.SplusObjects.DigitalOutput( IS_OFFLINE_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( IS_OFFLINE_FB__DigitalOutput__, IS_OFFLINE_FB );
    
    IS_PLAYING_FB = new Crestron.Logos.SplusObjects.DigitalOutput( IS_PLAYING_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( IS_PLAYING_FB__DigitalOutput__, IS_PLAYING_FB );
    
    IS_PAUSED_FB = new Crestron.Logos.SplusObjects.DigitalOutput( IS_PAUSED_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( IS_PAUSED_FB__DigitalOutput__, IS_PAUSED_FB );
    
    IS_STOPPED_FB = new Crestron.Logos.SplusObjects.DigitalOutput( IS_STOPPED_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( IS_STOPPED_FB__DigitalOutput__, IS_STOPPED_FB );
    
    IS_STREAMING_FB = new Crestron.Logos.SplusObjects.DigitalOutput( IS_STREAMING_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( IS_STREAMING_FB__DigitalOutput__, IS_STREAMING_FB );
    
    IS_CONNECTING_FB = new Crestron.Logos.SplusObjects.DigitalOutput( IS_CONNECTING_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( IS_CONNECTING_FB__DigitalOutput__, IS_CONNECTING_FB );
    
    VOLUME_IS_FIXED_FB = new Crestron.Logos.SplusObjects.DigitalOutput( VOLUME_IS_FIXED_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( VOLUME_IS_FIXED_FB__DigitalOutput__, VOLUME_IS_FIXED_FB );
    
    MUTE_ON_FB = new Crestron.Logos.SplusObjects.DigitalOutput( MUTE_ON_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( MUTE_ON_FB__DigitalOutput__, MUTE_ON_FB );
    
    MUTE_OFF_FB = new Crestron.Logos.SplusObjects.DigitalOutput( MUTE_OFF_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( MUTE_OFF_FB__DigitalOutput__, MUTE_OFF_FB );
    
    REPEAT_ALL_FB = new Crestron.Logos.SplusObjects.DigitalOutput( REPEAT_ALL_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( REPEAT_ALL_FB__DigitalOutput__, REPEAT_ALL_FB );
    
    REPEAT_TRACK_FB = new Crestron.Logos.SplusObjects.DigitalOutput( REPEAT_TRACK_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( REPEAT_TRACK_FB__DigitalOutput__, REPEAT_TRACK_FB );
    
    REPEAT_OFF_FB = new Crestron.Logos.SplusObjects.DigitalOutput( REPEAT_OFF_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( REPEAT_OFF_FB__DigitalOutput__, REPEAT_OFF_FB );
    
    SHUFFLE_ON_FB = new Crestron.Logos.SplusObjects.DigitalOutput( SHUFFLE_ON_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( SHUFFLE_ON_FB__DigitalOutput__, SHUFFLE_ON_FB );
    
    SHUFFLE_OFF_FB = new Crestron.Logos.SplusObjects.DigitalOutput( SHUFFLE_OFF_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( SHUFFLE_OFF_FB__DigitalOutput__, SHUFFLE_OFF_FB );
    
    VOLUME__POUND__ = new Crestron.Logos.SplusObjects.AnalogInput( VOLUME__POUND____AnalogSerialInput__, this );
    m_AnalogInputList.Add( VOLUME__POUND____AnalogSerialInput__, VOLUME__POUND__ );
    
    RECALL_PRESET__POUND__ = new Crestron.Logos.SplusObjects.AnalogInput( RECALL_PRESET__POUND____AnalogSerialInput__, this );
    m_AnalogInputList.Add( RECALL_PRESET__POUND____AnalogSerialInput__, RECALL_PRESET__POUND__ );
    
    VOLUME_FB__POUND__ = new Crestron.Logos.SplusObjects.AnalogOutput( VOLUME_FB__POUND____AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( VOLUME_FB__POUND____AnalogSerialOutput__, VOLUME_FB__POUND__ );
    
    VOLUME_DB_FB__POUND__ = new Crestron.Logos.SplusObjects.AnalogOutput( VOLUME_DB_FB__POUND____AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( VOLUME_DB_FB__POUND____AnalogSerialOutput__, VOLUME_DB_FB__POUND__ );
    
    CURRENT_SECS_FB__POUND__ = new Crestron.Logos.SplusObjects.AnalogOutput( CURRENT_SECS_FB__POUND____AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( CURRENT_SECS_FB__POUND____AnalogSerialOutput__, CURRENT_SECS_FB__POUND__ );
    
    TOTAL_SECS_FB__POUND__ = new Crestron.Logos.SplusObjects.AnalogOutput( TOTAL_SECS_FB__POUND____AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( TOTAL_SECS_FB__POUND____AnalogSerialOutput__, TOTAL_SECS_FB__POUND__ );
    
    // The capacity argument is 4 for the language code and 255 for the CRPC string input.
    LANGUAGE_CODE__DOLLAR__ = new Crestron.Logos.SplusObjects.StringInput( LANGUAGE_CODE__DOLLAR____AnalogSerialInput__, 4, this );
    m_StringInputList.Add( LANGUAGE_CODE__DOLLAR____AnalogSerialInput__, LANGUAGE_CODE__DOLLAR__ );
    
    CRPC_TO_DEVICE__DOLLAR__ = new Crestron.Logos.SplusObjects.StringInput( CRPC_TO_DEVICE__DOLLAR____AnalogSerialInput__, 255, this );
    m_StringInputList.Add( CRPC_TO_DEVICE__DOLLAR____AnalogSerialInput__, CRPC_TO_DEVICE__DOLLAR__ );
    
    PLAYER_NAME__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( PLAYER_NAME__DOLLAR____AnalogSerialOutput__, this );
    m_StringOutputList.Add( PLAYER_NAME__DOLLAR____AnalogSerialOutput__, PLAYER_NAME__DOLLAR__ );
    
    PLAYER_ICON_URL__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( PLAYER_ICON_URL__DOLLAR____AnalogSerialOutput__, this );
    m_StringOutputList.Add( PLAYER_ICON_URL__DOLLAR____AnalogSerialOutput__, PLAYER_ICON_URL__DOLLAR__ );
    
    NOW_PLAYING_LINE1__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( NOW_PLAYING_LINE1__DOLLAR____AnalogSerialOutput__, this );
    m_StringOutputList.Add( NOW_PLAYING_LINE1__DOLLAR____AnalogSerialOutput__, NOW_PLAYING_LINE1__DOLLAR__ );
    
    NOW_PLAYING_LINE2__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( NOW_PLAYING_LINE2__DOLLAR____AnalogSerialOutput__, this );
    m_StringOutputList.Add( NOW_PLAYING_LINE2__DOLLAR____AnalogSerialOutput__, NOW_PLAYING_LINE2__DOLLAR__ );
    
    NOW_PLAYING_LINE3__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( NOW_PLAYING_LINE3__DOLLAR____AnalogSerialOutput__, this );
    m_StringOutputList.Add( NOW_PLAYING_LINE3__DOLLAR____AnalogSerialOutput__, NOW_PLAYING_LINE3__DOLLAR__ );
    
    NOW_PLAYING_URL__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( NOW_PLAYING_URL__DOLLAR____AnalogSerialOutput__, this );
    m_StringOutputList.Add( NOW_PLAYING_URL__DOLLAR____AnalogSerialOutput__, NOW_PLAYING_URL__DOLLAR__ );
    
    CRPC_FROM_DEVICE__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( CRPC_FROM_DEVICE__DOLLAR____AnalogSerialOutput__, this );
    m_StringOutputList.Add( CRPC_FROM_DEVICE__DOLLAR____AnalogSerialOutput__, CRPC_FROM_DEVICE__DOLLAR__ );
    
    ZONE = new Crestron.Logos.SplusObjects.UShortParameter( ZONE__Parameter__, this );
    m_ParameterList.Add( ZONE__Parameter__, ZONE );
    
    CRPCPORT = new Crestron.Logos.SplusObjects.UShortParameter( CRPCPORT__Parameter__, this );
    m_ParameterList.Add( CRPCPORT__Parameter__, CRPCPORT );
    
    ADAPTER = new Crestron.Logos.SplusObjects.UShortParameter( ADAPTER__Parameter__, this );
    m_ParameterList.Add( ADAPTER__Parameter__, ADAPTER );
    
    NAMEORIP = new Crestron.Logos.SplusObjects.StringParameter( NAMEORIP__Parameter__, this );
    m_ParameterList.Add( NAMEORIP__Parameter__, NAMEORIP );
    
    LANGUAGE = new Crestron.Logos.SplusObjects.StringParameter( LANGUAGE__Parameter__, this );
    m_ParameterList.Add( LANGUAGE__Parameter__, LANGUAGE );
    
    
    // Each handler is attached to the edge or change event it serves. Only DEBUG gets both a push
    // and a release handler.
    INITIALISE.OnDigitalPush.Add( new InputChangeHandlerWrapper( INITIALISE_OnPush_0, false ) );
    DEBUG.OnDigitalPush.Add( new InputChangeHandlerWrapper( DEBUG_OnPush_1, false ) );
    DEBUG.OnDigitalRelease.Add( new InputChangeHandlerWrapper( DEBUG_OnRelease_2, false ) );
    PLAY.OnDigitalPush.Add( new InputChangeHandlerWrapper( PLAY_OnPush_3, false ) );
    PAUSE.OnDigitalPush.Add( new InputChangeHandlerWrapper( PAUSE_OnPush_4, false ) );
    PLAYPAUSE.OnDigitalPush.Add( new InputChangeHandlerWrapper( PLAYPAUSE_OnPush_5, false ) );
    SKIP_BACK.OnDigitalPush.Add( new InputChangeHandlerWrapper( SKIP_BACK_OnPush_6, false ) );
    SKIP_FWD.OnDigitalPush.Add( new InputChangeHandlerWrapper( SKIP_FWD_OnPush_7, false ) );
    MUTE_ON.OnDigitalPush.Add( new InputChangeHandlerWrapper( MUTE_ON_OnPush_8, false ) );
    MUTE_OFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( MUTE_OFF_OnPush_9, false ) );
    REPEAT_ALL.OnDigitalPush.Add( new InputChangeHandlerWrapper( REPEAT_ALL_OnPush_10, false ) );
    REPEAT_TRACK.OnDigitalPush.Add( new InputChangeHandlerWrapper( REPEAT_TRACK_OnPush_11, false ) );
    REPEAT_OFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( REPEAT_OFF_OnPush_12, false ) );
    SHUFFLE_ON.OnDigitalPush.Add( new InputChangeHandlerWrapper( SHUFFLE_ON_OnPush_13, false ) );
    SHUFFLE_OFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( SHUFFLE_OFF_OnPush_14, false ) );
    VOLUME__POUND__.OnAnalogChange.Add( new InputChangeHandlerWrapper( VOLUME__POUND___OnChange_15, false ) );
    RECALL_PRESET__POUND__.OnAnalogChange.Add( new InputChangeHandlerWrapper( RECALL_PRESET__POUND___OnChange_16, false ) );
    CRPC_TO_DEVICE__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( CRPC_TO_DEVICE__DOLLAR___OnChange_17, false ) );
    LANGUAGE_CODE__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( LANGUAGE_CODE__DOLLAR___OnChange_18, false ) );
    // Populates the empty NVRAM structure's attribute list, then assigns it to the base class's
    // NVRAM property.
    _SplusNVRAM.PopulateCustomAttributeList( true );
    
    NVRAM = _SplusNVRAM;
    
}

/// <summary>
/// Creates the client; this is the only place G_BLUOS is assigned.
/// </summary>
public override void LogosSimplSharpInitialize()
{
    G_BLUOS  = new Ultamation.SimplSharp.BluOS.BluOSClient();
    
    
}

/// <summary>
/// Passes the instance name, reference ID and encoding to the base class and does nothing else;
/// setup happens in the two initialize overrides.
/// </summary>
public UserModuleClass_BLUOS_MEDIA_PLAYER_V1_1_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
/// <summary>
/// Returns 1 for null and 0 otherwise, in the integer truth style used throughout.
/// </summary>
public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }


[Crestron.Logos.SplusObjects.SplusStructAttribute(-1, true, false)]
public class SplusNVRAM : SplusStructureBase
{

    public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
    
    
};

/// <summary>
/// Wraps CEvent so that Reset, Set and Wait return 1 for true and 0 for false instead of bool. Wait
/// passes its millisecond timeout straight through.
/// </summary>
public class __CEvent__ : CEvent
{
 public __CEvent__() {}
 public void Close() { base.Close(); }
 public int Reset() { if ( base.Reset() ) return 1; else return 0;}
 public int Set() { if ( base.Set() ) return 1; else return 0;}
 public int Wait( int timeOutInMs ){ if ( base.Wait( timeOutInMs ) ) return 1; else return 0;}
}
/// <summary>
/// Wraps CMutex in the same way, so WaitForMutex returns 1 or 0 and the other calls pass straight
/// through.
/// </summary>
public class __CMutex__ : CMutex
{
 public __CMutex__() {}
public void Close() { base.Close(); }
public void ReleaseMutex() { base.ReleaseMutex(); }
public int WaitForMutex() { if ( base.WaitForMutex() ) return 1; else return 0;}
}
}

}
