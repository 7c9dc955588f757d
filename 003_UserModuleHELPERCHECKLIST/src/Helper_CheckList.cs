/*
 * Keeps 32 latched digital states, one per channel, and drives them out on the STATE outputs. A
 * push on a TOGGLE input inverts that channel's state, and any change on the matching FB input
 * copies the feedback level into the state. LogosSplusInitialize creates the three 32-wide arrays,
 * registers them under their signal numbers and only then attaches the two event handlers.
 * Whichever event arrives last for a channel decides its output.
 */
using System;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;
using Crestron.SimplSharpPro;
using Crestron.SimplSharpPro.CrestronThread;
using Crestron.SimplSharpPro.Diagnostics;
using Crestron.SimplSharpPro.DeviceSupport;
using Crestron.SimplSharpPro.GeneralIO;                      
using Crestron.SimplSharpPro.Keypads;
using Crestron.SimplSharpPro.DM;
using Crestron.SimplSharpPro.DM.Cards;
using Crestron.SimplSharpPro.DM.Endpoints;
using Crestron.SimplSharpPro.DM.Streaming;
using Crestron.SimplSharpPro.UI;

namespace UserModule_HELPER_CHECKLIST
{
    public class UserModuleClass_HELPER_CHECKLIST : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();

        /// <summary>
        /// Channel n (1 to 32) lines up across TOGGLE, FB and STATE, so each handler can use one
        /// index for all three arrays.
        /// </summary>
        InOutArray<DigitalInput> TOGGLE;
        InOutArray<DigitalInput> FB;
        InOutArray<DigitalOutput> STATE;

        const uint TOGGLE__DigitalInput__ = 0;
        /// <summary>
        /// Inputs share one numbering, so FB starts at 32, right after TOGGLE's signals 0 to 31,
        /// and the two input ranges never collide.
        /// </summary>
        const uint FB__DigitalInput__ = 32;
        const uint STATE__DigitalOutput__ = 0;

        SplusNVRAM _SplusNVRAM;

        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {

            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
            
        }
        
        object TOGGLE_OnPush_0( Object __EventInfo__ )

        {
            SignalEventArgs __eI__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__eI__);
                ushort _i_ = 0;
                
                
                __context__.SourceCodeLine = 8;
                // The index is the 1-based array slot that raised the event, matching how the
                // arrays are filled in LogosSplusInitialize.
                _i_ = (ushort) ( Functions.GetLastModifiedArrayIndex( __eI__ ) ) ; 
                __context__.SourceCodeLine = 9;
                // Subtracting from 1 flips a digital value, so 0 becomes 1 and 1 becomes 0. Only
                // pushes are handled, so releasing the button leaves the state unchanged.
                STATE [ _i_] . Value = (ushort) ( (1 - STATE[ _i_ ].Value) ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __eI__ ); }
            return this;
            
        }
        
        /// <summary>
        /// Runs on both rising and falling edges of a feedback input, so the state follows the
        /// feedback in either direction.
        /// </summary>
        object FB_OnChange_1( Object __EventInfo__ )

        {
            SignalEventArgs __eI__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__eI__);
                ushort _i_ = 0;
                
                
                __context__.SourceCodeLine = 15;
                _i_ = (ushort) ( Functions.GetLastModifiedArrayIndex( __eI__ ) ) ; 
                __context__.SourceCodeLine = 16;
                // This overwrites any earlier toggle. For example, if the push on channel 3 set
                // STATE to 1 and FB 3 then falls to 0, STATE 3 goes back to 0.
                STATE [ _i_] . Value = (ushort) ( FB[ _i_ ].Value ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __eI__ ); }
            return this;
            
        }
        
    public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM( this );
        
        TOGGLE = new InOutArray<DigitalInput>( 32, this );
        for( uint i = 0; i < 32; i++ )
        {
            // The signal number is the base plus the zero-based loop counter, while the slot is
            // one-based. For example, FB slot 5 is registered as signal 32 + 4 = 36.
            TOGGLE[i+1] = new DigitalInput( TOGGLE__DigitalInput__ + i, TOGGLE__DigitalInput__, this );
            m_DigitalInputList.Add( TOGGLE__DigitalInput__ + i, TOGGLE[i+1] );
        }
        
        FB = new InOutArray<DigitalInput>( 32, this );
        for( uint i = 0; i < 32; i++ )
        {
            FB[i+1] = new DigitalInput( FB__DigitalInput__ + i, FB__DigitalInput__, this );
            m_DigitalInputList.Add( FB__DigitalInput__ + i, FB[i+1] );
        }
        
        STATE = new InOutArray<DigitalOutput>( 32, this );
        for( uint i = 0; i < 32; i++ )
        {
            // Outputs are kept in their own list, so their numbering can start at 0 again without
            // clashing with TOGGLE.
            STATE[i+1] = new DigitalOutput( STATE__DigitalOutput__ + i, this );
            m_DigitalOutputList.Add( STATE__DigitalOutput__ + i, STATE[i+1] );
        }
        
        
        // Every element shares the same handler. The handler tells channels apart only through the
        // event's array index.
        for( uint i = 0; i < 32; i++ )
            TOGGLE[ i + 1 ].OnDigitalPush.Add( new InputChangeHandlerWrapper( TOGGLE_OnPush_0, false ) );
        for( uint i = 0; i < 32; i++ )
            FB[ i + 1 ].OnDigitalChange.Add( new InputChangeHandlerWrapper( FB_OnChange_1, false ) );
            
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
    }
    
    public override void LogosSimplSharpInitialize()
    {
        
    }
    
    public UserModuleClass_HELPER_CHECKLIST ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    /// <summary>
    /// Returns 1 for null and 0 otherwise, giving an integer result instead of a bool.
    /// </summary>
    public int IsNull( object obj )
    {
    	if (obj == null)
    		return 1;
    	else
    		return 0;
    }
    
    public class __CEvent__ : CEvent
    {
        public __CEvent__() : base() {}
        public new void Close() { base.Close(); }
        /// <summary>
        /// These wrappers turn the base class's bool results into 1 or 0.
        /// </summary>
        public new int Reset() { return base.Reset() ? 1 : 0; }
        public new int Set() { return base.Set() ? 1 : 0; }
        public new int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
    }
    public class __CMutex__ : CMutex
    {
        public __CMutex__() : base() {}
        public new void Close() { base.Close(); }
        public new void ReleaseMutex() { base.ReleaseMutex(); }
        public new int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
    }

}
}
