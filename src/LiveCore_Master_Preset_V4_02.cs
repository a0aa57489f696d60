/*
 * Drives master presets on an external device over a text link. Commands go out on TO_LIVECORE,
 * and replies build up in the FROM_LIVECORE buffer, where TRAITE_RX splits them on CRLF and
 * dispatches each line by keyword to update the feedback outputs. A REFRESH_ALL push sends the
 * full set of status queries and only then sets MODULE_READY, which every button and analog
 * handler checks before it sends anything. A preset request is a chain of replies sharing
 * ASKED_MASTER_PRESET, ASKED_MASTER_PRESET_DESTINATION and LOAD_AND_TAKE: PSmet, then PSprf, then
 * PSloa or PSlot. Each step clears the field it used, so PSmet and PSprf replies that arrive with
 * nothing asked only update feedback.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;

namespace UserModule_LIVECORE_MASTER_PRESET_V4_02
{
    public class UserModuleClass_LIVECORE_MASTER_PRESET_V4_02 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        /// <summary>
        /// Signal indices. An array takes a run of consecutive indices from its base, so the eight
        /// enable buttons use digital inputs 1 to 8 and the disable buttons start at 9. On the
        /// output side, the eight enable statuses take 3 to 10, the 144 availability flags take 11
        /// to 154, and the take flag is 155.
        /// </summary>
        const uint REFRESH_ALL__DigitalInput__ = 0;
        const uint MASTER_PRESET_FOR_SCREENX_ENABLE_PB__DigitalInput__ = 1;
        const uint MASTER_PRESET_FOR_SCREENX_DISABLE_PB__DigitalInput__ = 9;
        const uint NB_SCREEN_AVAILABLE_FB__AnalogSerialInput__ = 0;
        const uint MAIN_MASTER_PRESET_SET__AnalogSerialInput__ = 1;
        const uint PREVIEW_MASTER_PRESET_SET__AnalogSerialInput__ = 2;
        const uint PREVIEW_MASTER_PRESET_SET_TAKE__AnalogSerialInput__ = 3;
        const uint FROM_LIVECORE__AnalogSerialInput__ = 4;
        const uint REFRESH_IN_PROGRESS_FB__DigitalOutput__ = 0;
        const uint NEXT_MODULE_REFRESH_OS__DigitalOutput__ = 1;
        const uint MASTER_PRESET_LOADING_FB__DigitalOutput__ = 2;
        const uint MASTER_PRESET_FOR_SCREENX_ENABLE_STATUT_FB__DigitalOutput__ = 3;
        const uint MASTER_PRESET_AVAILABLE_FB__DigitalOutput__ = 11;
        const uint PREVIEW_MASTER_PRESET_SET_TAKE_IN_PROGRESS_FB__DigitalOutput__ = 155;
        const uint MAIN_MASTER_PRESET_FB__AnalogSerialOutput__ = 0;
        const uint PREVIEW_MASTER_PRESET_FB__AnalogSerialOutput__ = 1;
        const uint MESSAGE_TXT__AnalogSerialOutput__ = 2;
        const uint TO_LIVECORE__AnalogSerialOutput__ = 3;
        
        DigitalInput REFRESH_ALL;
        InOutArray<DigitalInput> MASTER_PRESET_FOR_SCREENX_ENABLE_PB;
        InOutArray<DigitalInput> MASTER_PRESET_FOR_SCREENX_DISABLE_PB;
        AnalogInput NB_SCREEN_AVAILABLE_FB;
        AnalogInput MAIN_MASTER_PRESET_SET;
        AnalogInput PREVIEW_MASTER_PRESET_SET;
        AnalogInput PREVIEW_MASTER_PRESET_SET_TAKE;
        /// <summary>
        /// Receive buffer for device replies. Text builds up here, up to the 1000 characters set in
        /// LogosSplusInitialize, until TRAITE_RX removes complete lines.
        /// </summary>
        InOutArray<BufferInput> FROM_LIVECORE;
        DigitalOutput REFRESH_IN_PROGRESS_FB;
        DigitalOutput NEXT_MODULE_REFRESH_OS;
        DigitalOutput MASTER_PRESET_LOADING_FB;
        /// <summary>
        /// One-based, one output per screen; element n+1 shows the state the device reports for
        /// zero-based screen n.
        /// </summary>
        InOutArray<DigitalOutput> MASTER_PRESET_FOR_SCREENX_ENABLE_STATUT_FB;
        /// <summary>
        /// One flag per preset; the index is the zero-based preset number from a PSval reply plus
        /// one.
        /// </summary>
        InOutArray<DigitalOutput> MASTER_PRESET_AVAILABLE_FB;
        InOutArray<DigitalOutput> PREVIEW_MASTER_PRESET_SET_TAKE_IN_PROGRESS_FB;
        AnalogOutput MAIN_MASTER_PRESET_FB;
        AnalogOutput PREVIEW_MASTER_PRESET_FB;
        InOutArray<StringOutput> MESSAGE_TXT;
        InOutArray<StringOutput> TO_LIVECORE;
        
        
        /// <summary>
        /// Starts at 0 and is cleared again at the start of each refresh. It is set to 1 only at
        /// the end of REFRESH_ALL. Every request handler refuses to send while it is 0.
        /// </summary>
        ushort MODULE_READY = 0;
        ushort REFRESH_ALL_COUNT = 0;
        CrestronString REFRESH_DATA_TO_SEND ;
        /// <summary>
        /// Set for the whole of TRAITE_RX. While it is set, FROM_LIVECORE_OnChange_6 does not start
        /// a second parse of the same buffer.
        /// </summary>
        ushort TRAITE_BUFFER_IN_PROGRESS = 0;
        /// <summary>
        /// Scratch numbers parsed from the current reply line; their meaning depends on which
        /// keyword branch is running.
        /// </summary>
        ushort DATA1 = 0;
        ushort DATA2 = 0;
        ushort DATA3 = 0;
        ushort DATA4 = 0;
        /// <summary>
        /// Zero-based preset number from the last PSmet reply; the PSprf branch shows it plus one
        /// on the main or preview feedback.
        /// </summary>
        ushort MASTER_PRESET_FB = 0;
        CrestronString STRING_TO_PARSE ;
        CrestronString TRASH ;
        /// <summary>
        /// One-based preset asked by an analog handler, or 0 when no request is pending. While it
        /// is above 0, a PSprf reply goes on to the load step.
        /// </summary>
        ushort ASKED_MASTER_PRESET = 0;
        /// <summary>
        /// 100 asks for main, 101 for preview, and 0 means already sent. The offset of 100 keeps
        /// main, which is 0 on the wire, apart from the 0 that the PSmet branch reads as "nothing
        /// to send".
        /// </summary>
        ushort ASKED_MASTER_PRESET_DESTINATION = 0;
        ushort MASTER_PRESET_DESTINATION_FB = 0;
        ushort ASKED_SCREEN = 0;
        /// <summary>
        /// A value of 1 makes LOAD_MASTER_PRESET send PSlot instead of PSloa; that method always
        /// resets it to 0.
        /// </summary>
        ushort LOAD_AND_TAKE = 0;
        ushort COUNT_RX = 0;
        SplusNVRAM _SplusNVRAM = null;
        
        /// <summary>
        /// Sends the destination select after taking 100 off the stored code: 100 gives "0PSprf"
        /// and 101 gives "1PSprf". The code is cleared afterwards, so a later PSmet reply, such as
        /// one from a refresh, does not send the select again.
        /// </summary>
        private void SET_DESTINATION (  SplusExecutionContext __context__ ) 
            { 
            TO_LIVECORE [ 1 ]  .UpdateValue ( Functions.ItoA ( ASKED_MASTER_PRESET_DESTINATION - 100 ) + "PSprf" + Functions.Chr( 10 )  ) ; 
            ASKED_MASTER_PRESET_DESTINATION = (ushort) ( 0 ) ; 
            
            }
            
        /// <summary>
        /// Called from the PSprf branch once the destination is confirmed. Both branches clear
        /// ASKED_MASTER_PRESET, which ends the request so that later PSprf replies only update
        /// feedback.
        /// </summary>
        private void LOAD_MASTER_PRESET (  SplusExecutionContext __context__ ) 
            { 
            /* Load only */
            if ( LOAD_AND_TAKE == 0 ) 
                { 
                TO_LIVECORE [ 1 ]  .UpdateValue ( "1PSloa" + Functions.Chr( 10 )  ) ; 
                ASKED_MASTER_PRESET = (ushort) ( 0 ) ; 
                } 
            
            /* Load and take */
            else 
                { 
                TO_LIVECORE [ 1 ]  .UpdateValue ( "1PSlot" + Functions.Chr( 10 )  ) ; 
                ASKED_MASTER_PRESET = (ushort) ( 0 ) ; 
                } 
            
            LOAD_AND_TAKE = (ushort) ( 0 ) ; 
            
            }
            
        /// <summary>
        /// Drains the receive buffer one CRLF-terminated line at a time. Each line is dispatched on
        /// the first keyword of the else-if chain that it contains, and a line with none of them is
        /// dropped. Because the while test rereads the buffer length on every pass, text that
        /// arrives during the loop is parsed in the same run.
        /// </summary>
        private void TRAITE_RX (  SplusExecutionContext __context__ ) 
            { 
            TRAITE_BUFFER_IN_PROGRESS = (ushort) ( 1 ) ; 
            while ( Functions.Length( (CrestronString)FROM_LIVECORE [ 1 ] ) > 0 ) 
                { 
                // Remove takes everything up to and including the first CRLF out of the buffer.
                // When no CRLF has arrived yet, it returns an empty string and leaves the partial
                // line in place, so the loop stops and the line is finished on a later change
                // event.
                STRING_TO_PARSE  .UpdateValue ( Functions.Remove ( "\r\n" , (CrestronString)FROM_LIVECORE [ 1 ] , 1 )  ) ; 
                if ( Functions.Length( STRING_TO_PARSE ) == 0 ) 
                    break ; 
                
                // Find returns the keyword's position, or 0 if it is absent; TestForTrue treats
                // any nonzero position as a match.
                if ( Functions.TestForTrue  ( ( Functions.Find( "PSval" , STRING_TO_PARSE , 1 ) )  ) ) 
                    { 
                    // Both Removes cut from the front: the first drops everything through the
                    // keyword, and the second takes the first number through its comma. For a line
                    // ending "PSval5,1", TRASH becomes "5," and STRING_TO_PARSE becomes "1" plus
                    // the CRLF. That gives DATA1 = 5 and DATA2 = 1, so output 6 is set.
                    TRASH  .UpdateValue ( Functions.Remove ( "PSval" , STRING_TO_PARSE , 1 )  ) ; 
                    TRASH  .UpdateValue ( Functions.Remove ( "," , STRING_TO_PARSE , 1 )  ) ; 
                    DATA1 = (ushort) ( Functions.Atoi( TRASH ) ) ; 
                    DATA2 = (ushort) ( Functions.Atoi( STRING_TO_PARSE ) ) ; 
                    // The reply counts presets from 0 and the output array starts at 1, hence the
                    // +1.
                    MASTER_PRESET_AVAILABLE_FB [ DATA1 + 1 ]  .Value = DATA2 ; 
                    } 
                
                else if ( Functions.TestForTrue  ( ( Functions.Find( "PSose" , STRING_TO_PARSE , 1 ) )  ) ) 
                    { 
                    // Same parse as PSval. Screen n in the reply drives output n+1 of the
                    // enable-status array with the second number.
                    TRASH  .UpdateValue ( Functions.Remove ( "PSose" , STRING_TO_PARSE , 1 )  ) ; 
                    TRASH  .UpdateValue ( Functions.Remove ( "," , STRING_TO_PARSE , 1 )  ) ; 
                    DATA1 = (ushort) ( Functions.Atoi( TRASH ) ) ; 
                    DATA2 = (ushort) ( Functions.Atoi( STRING_TO_PARSE ) ) ; 
                    MASTER_PRESET_FOR_SCREENX_ENABLE_STATUT_FB [ DATA1 + 1 ]  .Value = DATA2 ; 
                    } 
                
                else if ( Functions.TestForTrue  ( ( Functions.Find( "PSprf" , STRING_TO_PARSE , 1 ) )  ) ) 
                    { 
                    // After the keyword only the destination number is left; Atoi stops at the
                    // trailing CRLF.
                    TRASH  .UpdateValue ( Functions.Remove ( "PSprf" , STRING_TO_PARSE , 1 )  ) ; 
                    DATA1 = (ushort) ( Functions.Atoi( STRING_TO_PARSE ) ) ; 
                    MASTER_PRESET_DESTINATION_FB = DATA1 ; 
                    // Destination 0 is main, and any other value is preview.
                    if ( MASTER_PRESET_DESTINATION_FB == 0 ) 
                        { 
                        // Relies on MASTER_PRESET_FB already holding the preset from the PSmet
                        // reply, because both REFRESH_ALL and a preset request send PSmet before
                        // the destination select. The +1 turns it back into the one-based number
                        // the analog inputs use: PSmet 4 followed by PSprf 0 shows 5 on main.
                        MAIN_MASTER_PRESET_FB  .Value = (ushort) ( (MASTER_PRESET_FB + 1) ) ; 
                        } 
                    
                    else 
                        { 
                        PREVIEW_MASTER_PRESET_FB  .Value = (ushort) ( (MASTER_PRESET_FB + 1) ) ; 
                        } 
                    
                    if ( ASKED_MASTER_PRESET > 0 ) 
                        { 
                        LOAD_MASTER_PRESET (  __context__  ) ; 
                        } 
                    
                    } 
                
                else if ( Functions.TestForTrue  ( ( Functions.Find( "PSmet" , STRING_TO_PARSE , 1 ) )  ) ) 
                    { 
                    TRASH  .UpdateValue ( Functions.Remove ( "PSmet" , STRING_TO_PARSE , 1 )  ) ; 
                    MASTER_PRESET_FB = (ushort) ( Functions.Atoi( STRING_TO_PARSE ) ) ; 
                    // Both tests together continue the chain only when a request is pending and
                    // its destination has not yet been sent. Replies to refresh queries fail the
                    // first test.
                    if ( ASKED_MASTER_PRESET > 0 && ASKED_MASTER_PRESET_DESTINATION > 0 ) 
                        { 
                        SET_DESTINATION (  __context__  ) ; 
                        } 
                    
                    } 
                
                /* Load end return */
                else if ( Functions.TestForTrue  ( ( Functions.Find( "PSloa" , STRING_TO_PARSE , 1 ) )  ) ) 
                    { 
                    TRASH  .UpdateValue ( Functions.Remove ( "PSloa" , STRING_TO_PARSE , 1 )  ) ; 
                    // The reply value drives the loading output directly. On 0, every available
                    // screen is queried again and both preset feedbacks are reset to 0.
                    DATA1 = (ushort) ( Functions.Atoi( STRING_TO_PARSE ) ) ; 
                    MASTER_PRESET_LOADING_FB  .Value = DATA1 ; 
                    /* LOAD = OK */
                    if ( DATA1 == 0 ) 
                        { 
                        ushort screenCount = NB_SCREEN_AVAILABLE_FB.UshortValue; 
                        // COUNT_RX runs over the zero-based screens, from 0 up to but not
                        // including the screen count. With NB_SCREEN_AVAILABLE_FB = 2, it
                        // sends for 0 and 1; with 0, it sends nothing. Each pass sends four
                        // queries in one write.
                        for ( COUNT_RX = 0; COUNT_RX < screenCount; COUNT_RX++ )
                            { 
                            // The first UpdateValue starts the string afresh and the next three
                            // append to it, so each write carries only the current screen's four
                            // queries. For screen 1 these are "1,0,PIpid", "1,1,PIpid",
                            // "1,0,PIwus" and "1,1,PIwus", each ending in a line feed.
                            REFRESH_DATA_TO_SEND  .UpdateValue ( Functions.ItoA ( COUNT_RX ) + ",0,PIpid" + Functions.Chr( 10 )  ) ; 
                            REFRESH_DATA_TO_SEND  .UpdateValue ( REFRESH_DATA_TO_SEND + Functions.ItoA ( COUNT_RX ) + ",1,PIpid" + Functions.Chr( 10 )  ) ; 
                            REFRESH_DATA_TO_SEND  .UpdateValue ( REFRESH_DATA_TO_SEND + Functions.ItoA ( COUNT_RX ) + ",0,PIwus" + Functions.Chr( 10 )  ) ; 
                            REFRESH_DATA_TO_SEND  .UpdateValue ( REFRESH_DATA_TO_SEND + Functions.ItoA ( COUNT_RX ) + ",1,PIwus" + Functions.Chr( 10 )  ) ; 
                            TO_LIVECORE [ 1 ]  .UpdateValue ( REFRESH_DATA_TO_SEND  ) ; 
                            } 
                        
                        MAIN_MASTER_PRESET_FB  .Value = (ushort) ( 0 ) ; 
                        PREVIEW_MASTER_PRESET_FB  .Value = (ushort) ( 0 ) ; 
                        } 
                    
                    } 
                
                /* Load+take end return */
                else if ( Functions.TestForTrue  ( ( Functions.Find( "PSlot" , STRING_TO_PARSE , 1 ) )  ) ) 
                    { 
                    TRASH  .UpdateValue ( Functions.Remove ( "PSlot" , STRING_TO_PARSE , 1 )  ) ; 
                    DATA1 = (ushort) ( Functions.Atoi( STRING_TO_PARSE ) ) ; 
                    // The take flag follows the PSlot reply value; a reply of 0 also resets both
                    // preset feedbacks.
                    PREVIEW_MASTER_PRESET_SET_TAKE_IN_PROGRESS_FB [ 1 ]  .Value = DATA1 ; 
                    /* PSlot = OK */
                    if ( DATA1 == 0 ) 
                        { 
                        MAIN_MASTER_PRESET_FB  .Value = (ushort) ( 0 ) ; 
                        PREVIEW_MASTER_PRESET_FB  .Value = (ushort) ( 0 ) ; 
                        } 
                    
                    } 
                
                } 
            
            // Released once the buffer is empty or holds only a partial line, so the next change
            // event can parse again.
            TRAITE_BUFFER_IN_PROGRESS = (ushort) ( 0 ) ; 
            
            }
            
        /// <summary>
        /// Runs the full refresh on each push. MODULE_READY stays 0 throughout, so request handlers
        /// refuse input while the queries and their replies are in flight.
        /// </summary>
        object REFRESH_ALL_OnPush_0 ( Object __EventInfo__ )
        
            { SignalEventArgs a = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(a);
                MODULE_READY = (ushort) ( 0 ) ; 
                REFRESH_IN_PROGRESS_FB.Value = (ushort) ( 1 ) ; 
                MESSAGE_TXT [ 1 ]  .UpdateValue ( "Module Master presets initializing"  ) ; 
                // The preset is read first, then the main destination (0) is selected, so that
                // its PSprf reply fills the main feedback from that preset, and the load state is
                // read. Then the same is done for preview (1), so that both feedbacks are filled.
                // Functions.Delay counts in hundredths of a second, so 10 is a 0.1 s gap between
                // commands.
                TO_LIVECORE [ 1 ]  .UpdateValue ( "PSmet" + Functions.Chr( 10 )  ) ; 
                Functions.Delay (  (int) ( 10 ) ) ; 
                TO_LIVECORE [ 1 ]  .UpdateValue ( "0PSprf" + Functions.Chr( 10 )  ) ; 
                Functions.Delay (  (int) ( 10 ) ) ; 
                TO_LIVECORE [ 1 ]  .UpdateValue ( "PSloa" + Functions.Chr( 10 )  ) ; 
                Functions.Delay (  (int) ( 10 ) ) ; 
                TO_LIVECORE [ 1 ]  .UpdateValue ( "PSmet" + Functions.Chr( 10 )  ) ; 
                Functions.Delay (  (int) ( 10 ) ) ; 
                TO_LIVECORE [ 1 ]  .UpdateValue ( "1PSprf" + Functions.Chr( 10 )  ) ; 
                Functions.Delay (  (int) ( 10 ) ) ; 
                TO_LIVECORE [ 1 ]  .UpdateValue ( "PSloa" + Functions.Chr( 10 )  ) ; 
                // Queries the enable status of screens 0 to 7, matching the eight-element arrays,
                // whatever NB_SCREEN_AVAILABLE_FB says.
                for ( REFRESH_ALL_COUNT = 0; REFRESH_ALL_COUNT <= 7; REFRESH_ALL_COUNT++ )
                    { 
                    TO_LIVECORE [ 1 ]  .UpdateValue ( Functions.ItoA ( REFRESH_ALL_COUNT ) + ",PSose" + Functions.Chr( 10 )  ) ; 
                    Functions.Delay (  (int) ( 10 ) ) ; 
                    } 
                
                // Queries availability for presets 0 to 143, one per output. At 2 hundredths of a
                // second per query, this loop takes about 2.9 s.
                for ( REFRESH_ALL_COUNT = 0; REFRESH_ALL_COUNT <= 143; REFRESH_ALL_COUNT++ )
                    { 
                    TO_LIVECORE [ 1 ]  .UpdateValue ( Functions.ItoA ( REFRESH_ALL_COUNT ) + ",PSval" + Functions.Chr( 10 )  ) ; 
                    Functions.Delay (  (int) ( 2 ) ) ; 
                    } 
                
                // Waits 1 s (100 hundredths) after the last query before the module reports itself
                // initialized.
                Functions.Delay (  (int) ( 100 ) ) ; 
                MESSAGE_TXT [ 1 ]  .UpdateValue ( "Module Master presets initialized"  ) ; 
                // NEXT_MODULE_REFRESH_OS pulses for one hundredth of a second once all queries are
                // out. REFRESH_IN_PROGRESS_FB drops and MODULE_READY is set 0.1 s later.
                Functions.Pulse ( 1, NEXT_MODULE_REFRESH_OS ) ; 
                Functions.Delay (  (int) ( 10 ) ) ; 
                REFRESH_IN_PROGRESS_FB.Value = (ushort) ( 0 ) ; 
                MODULE_READY = (ushort) ( 1 ) ; 
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( a ); }
            return this;
            
        }
        
    /// <summary>
    /// GetLastModifiedArrayIndex gives the one-based button that was pushed, and subtracting one
    /// gives the zero-based screen. Button 3 means screen 2: it is accepted only when
    /// NB_SCREEN_AVAILABLE_FB is at least 3, and then sends "2,1PSose". The status output is set by
    /// TRAITE_RX from the reply, not here.
    /// </summary>
    object MASTER_PRESET_FOR_SCREENX_ENABLE_PB_OnPush_1 ( Object __EventInfo__ )
    
        { SignalEventArgs a = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(a);
            if ( MODULE_READY == 1 ) 
                { 
                ASKED_SCREEN = (ushort) ( ( Functions.GetLastModifiedArrayIndex( a ) - 1 ) ) ; 
                if ( (ASKED_SCREEN + 1) <= NB_SCREEN_AVAILABLE_FB.UshortValue ) 
                    { 
                    TO_LIVECORE [ 1 ]  .UpdateValue ( Functions.ItoA ( ASKED_SCREEN ) + ",1" + "PSose" + Functions.Chr( 10 )  ) ; 
                    } 
                
                else 
                    { 
                    MESSAGE_TXT [ 1 ]  .UpdateValue ( "Screen not valid"  ) ; 
                    } 
                
                } 
            
            else 
                { 
                MESSAGE_TXT [ 1 ]  .UpdateValue ( "Module Master presets not initialized"  ) ; 
                } 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler( a ); }
        return this;
        
    }
    
/// <summary>
/// Same index check as the enable handler, but sends ",0" in place of ",1". Button 1 with one
/// screen available sends "0,0PSose".
/// </summary>
object MASTER_PRESET_FOR_SCREENX_DISABLE_PB_OnPush_2 ( Object __EventInfo__ )

    { SignalEventArgs a = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(a);
        if ( MODULE_READY == 1 ) 
            { 
            ASKED_SCREEN = (ushort) ( ( Functions.GetLastModifiedArrayIndex( a ) - 1 ) ) ; 
            if ( (ASKED_SCREEN + 1) <= NB_SCREEN_AVAILABLE_FB.UshortValue ) 
                { 
                TO_LIVECORE [ 1 ]  .UpdateValue ( Functions.ItoA ( ASKED_SCREEN ) + ",0" + "PSose" + Functions.Chr( 10 )  ) ; 
                } 
            
            else 
                { 
                MESSAGE_TXT [ 1 ]  .UpdateValue ( "Screen not valid"  ) ; 
                } 
            
            } 
        
        else 
            { 
            MESSAGE_TXT [ 1 ]  .UpdateValue ( "Module Master presets not initialized"  ) ; 
            } 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( a ); }
    return this;
    
}

/// <summary>
/// Accepts presets 1 to 144, matching the 144 availability outputs, and only once the module is
/// ready. The command carries the zero-based number, so 5 sends "4PSmet". Destination 100 tells the
/// PSmet branch to select main next.
/// </summary>
object MAIN_MASTER_PRESET_SET_OnChange_3 ( Object __EventInfo__ )
 { SignalEventArgs a = (SignalEventArgs)__EventInfo__;
try
{
    SplusExecutionContext __context__ = SplusThreadStartCode(a);
    if ( MODULE_READY == 1 && MAIN_MASTER_PRESET_SET.UshortValue > 0 && MAIN_MASTER_PRESET_SET.UshortValue < 145 ) 
        { 
        ASKED_MASTER_PRESET = MAIN_MASTER_PRESET_SET.UshortValue ; 
        ASKED_MASTER_PRESET_DESTINATION = (ushort) ( 100 ) ; 
        TO_LIVECORE [ 1 ]  .UpdateValue ( Functions.ItoA ( ASKED_MASTER_PRESET - 1 ) + "PSmet" + Functions.Chr( 10 )  ) ; 
        } 
    
    else 
        { 
        MESSAGE_TXT [ 1 ]  .UpdateValue ( "Module Master presets not initialized OR asked preset not available"  ) ; 
        } 
    
    
}
catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( a ); }
return this;
}
/// <summary>
/// Same as the main handler, but with destination 101 and LOAD_AND_TAKE set to 0, so the request
/// ends with a PSloa load.
/// </summary>
object PREVIEW_MASTER_PRESET_SET_OnChange_4 ( Object __EventInfo__ )
 { SignalEventArgs a = (SignalEventArgs)__EventInfo__;
try
{
    SplusExecutionContext __context__ = SplusThreadStartCode(a);
    if ( MODULE_READY == 1 && PREVIEW_MASTER_PRESET_SET.UshortValue > 0 && PREVIEW_MASTER_PRESET_SET.UshortValue < 145 ) 
        { 
        ASKED_MASTER_PRESET = PREVIEW_MASTER_PRESET_SET.UshortValue ; 
        ASKED_MASTER_PRESET_DESTINATION = (ushort) ( 101 ) ; 
        LOAD_AND_TAKE = (ushort) ( 0 ) ; 
        TO_LIVECORE [ 1 ]  .UpdateValue ( Functions.ItoA ( ASKED_MASTER_PRESET - 1 ) + "PSmet" + Functions.Chr( 10 )  ) ; 
        } 
    
    else 
        { 
        MESSAGE_TXT [ 1 ]  .UpdateValue ( "Module Master presets not initialized OR asked preset not available"  ) ; 
        } 
    
    
}
catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( a ); }
return this;
}
/// <summary>
/// Same as the preview handler, but LOAD_AND_TAKE is 1, so the request ends with PSlot. The take
/// flag then follows the PSlot reply.
/// </summary>
object PREVIEW_MASTER_PRESET_SET_TAKE_OnChange_5 ( Object __EventInfo__ )
 { SignalEventArgs a = (SignalEventArgs)__EventInfo__;
try
{
    SplusExecutionContext __context__ = SplusThreadStartCode(a);
    if ( MODULE_READY == 1 && PREVIEW_MASTER_PRESET_SET_TAKE.UshortValue > 0 && PREVIEW_MASTER_PRESET_SET_TAKE.UshortValue < 145 ) 
        { 
        ASKED_MASTER_PRESET = PREVIEW_MASTER_PRESET_SET_TAKE.UshortValue ; 
        ASKED_MASTER_PRESET_DESTINATION = (ushort) ( 101 ) ; 
        LOAD_AND_TAKE = (ushort) ( 1 ) ; 
        TO_LIVECORE [ 1 ]  .UpdateValue ( Functions.ItoA ( ASKED_MASTER_PRESET - 1 ) + "PSmet" + Functions.Chr( 10 )  ) ; 
        } 
    
    else 
        { 
        MESSAGE_TXT [ 1 ]  .UpdateValue ( "Module Master presets not initialized OR asked preset not available"  ) ; 
        } 
    
    
}
catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( a ); }
return this;
}
/// <summary>
/// Fires on each change of the receive buffer. If TRAITE_RX is already draining, this event does
/// nothing, and the running loop picks up the new text on its next length check.
/// </summary>
object FROM_LIVECORE_OnChange_6 ( Object __EventInfo__ )
 { SignalEventArgs a = (SignalEventArgs)__EventInfo__;
try
{
    SplusExecutionContext __context__ = SplusThreadStartCode(a);
    if ( TRAITE_BUFFER_IN_PROGRESS == 0 ) 
        { 
        TRAITE_RX (  __context__  ) ; 
        } 
    
    
}
catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( a ); }
return this;
}

/// <summary>
/// Builds every signal object and registers each one under its index constant, with array elements
/// at base plus offset. It then attaches the handlers. InOutArray elements are one-based, hence the
/// [i+1] on every access.
/// </summary>
public override void LogosSplusInitialize()
{
    _SplusNVRAM = new SplusNVRAM( this );
    // Capacities: 250 characters for one screen's four refresh queries, 50 for a single reply
    // line, and 1000 for TRASH.
    REFRESH_DATA_TO_SEND  = new CrestronString( ToSIMPLRuntimeEncoding( CrestronStringEncoding.eEncodingANSI ), 250, this );
    STRING_TO_PARSE  = new CrestronString( ToSIMPLRuntimeEncoding( CrestronStringEncoding.eEncodingANSI ), 50, this );
    TRASH  = new CrestronString( ToSIMPLRuntimeEncoding( CrestronStringEncoding.eEncodingANSI ), 1000, this );
    
    REFRESH_ALL = new DigitalInput( REFRESH_ALL__DigitalInput__, this );
    m_DigitalInputList.Add( REFRESH_ALL__DigitalInput__, REFRESH_ALL );
    
    MASTER_PRESET_FOR_SCREENX_ENABLE_PB = new InOutArray<DigitalInput>( 8, this );
    for( uint i = 0; i < 8; i++ )
    {
        MASTER_PRESET_FOR_SCREENX_ENABLE_PB[i+1] = new DigitalInput( MASTER_PRESET_FOR_SCREENX_ENABLE_PB__DigitalInput__ + i, MASTER_PRESET_FOR_SCREENX_ENABLE_PB__DigitalInput__, this );
        m_DigitalInputList.Add( MASTER_PRESET_FOR_SCREENX_ENABLE_PB__DigitalInput__ + i, MASTER_PRESET_FOR_SCREENX_ENABLE_PB[i+1] );
    }
    
    
    MASTER_PRESET_FOR_SCREENX_DISABLE_PB = new InOutArray<DigitalInput>( 8, this );
    for( uint i = 0; i < 8; i++ )
    {
        MASTER_PRESET_FOR_SCREENX_DISABLE_PB[i+1] = new DigitalInput( MASTER_PRESET_FOR_SCREENX_DISABLE_PB__DigitalInput__ + i, MASTER_PRESET_FOR_SCREENX_DISABLE_PB__DigitalInput__, this );
        m_DigitalInputList.Add( MASTER_PRESET_FOR_SCREENX_DISABLE_PB__DigitalInput__ + i, MASTER_PRESET_FOR_SCREENX_DISABLE_PB[i+1] );
    }
    
    
    REFRESH_IN_PROGRESS_FB = new DigitalOutput( REFRESH_IN_PROGRESS_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( REFRESH_IN_PROGRESS_FB__DigitalOutput__, REFRESH_IN_PROGRESS_FB );
    
    NEXT_MODULE_REFRESH_OS = new DigitalOutput( NEXT_MODULE_REFRESH_OS__DigitalOutput__, this );
    m_DigitalOutputList.Add( NEXT_MODULE_REFRESH_OS__DigitalOutput__, NEXT_MODULE_REFRESH_OS );
    
    MASTER_PRESET_LOADING_FB = new DigitalOutput( MASTER_PRESET_LOADING_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( MASTER_PRESET_LOADING_FB__DigitalOutput__, MASTER_PRESET_LOADING_FB );
    
    MASTER_PRESET_FOR_SCREENX_ENABLE_STATUT_FB = new InOutArray<DigitalOutput>( 8, this );
    for( uint i = 0; i < 8; i++ )
    {
        MASTER_PRESET_FOR_SCREENX_ENABLE_STATUT_FB[i+1] = new DigitalOutput( MASTER_PRESET_FOR_SCREENX_ENABLE_STATUT_FB__DigitalOutput__ + i, this );
        m_DigitalOutputList.Add( MASTER_PRESET_FOR_SCREENX_ENABLE_STATUT_FB__DigitalOutput__ + i, MASTER_PRESET_FOR_SCREENX_ENABLE_STATUT_FB[i+1] );
    }
    
    
    MASTER_PRESET_AVAILABLE_FB = new InOutArray<DigitalOutput>( 144, this );
    for( uint i = 0; i < 144; i++ )
    {
        MASTER_PRESET_AVAILABLE_FB[i+1] = new DigitalOutput( MASTER_PRESET_AVAILABLE_FB__DigitalOutput__ + i, this );
        m_DigitalOutputList.Add( MASTER_PRESET_AVAILABLE_FB__DigitalOutput__ + i, MASTER_PRESET_AVAILABLE_FB[i+1] );
    }
    
    
    PREVIEW_MASTER_PRESET_SET_TAKE_IN_PROGRESS_FB = new InOutArray<DigitalOutput>( 1, this );
    for( uint i = 0; i < 1; i++ )
    {
        PREVIEW_MASTER_PRESET_SET_TAKE_IN_PROGRESS_FB[i+1] = new DigitalOutput( PREVIEW_MASTER_PRESET_SET_TAKE_IN_PROGRESS_FB__DigitalOutput__ + i, this );
        m_DigitalOutputList.Add( PREVIEW_MASTER_PRESET_SET_TAKE_IN_PROGRESS_FB__DigitalOutput__ + i, PREVIEW_MASTER_PRESET_SET_TAKE_IN_PROGRESS_FB[i+1] );
    }
    
    
    NB_SCREEN_AVAILABLE_FB = new AnalogInput( NB_SCREEN_AVAILABLE_FB__AnalogSerialInput__, this );
    m_AnalogInputList.Add( NB_SCREEN_AVAILABLE_FB__AnalogSerialInput__, NB_SCREEN_AVAILABLE_FB );
    
    MAIN_MASTER_PRESET_SET = new AnalogInput( MAIN_MASTER_PRESET_SET__AnalogSerialInput__, this );
    m_AnalogInputList.Add( MAIN_MASTER_PRESET_SET__AnalogSerialInput__, MAIN_MASTER_PRESET_SET );
    
    PREVIEW_MASTER_PRESET_SET = new AnalogInput( PREVIEW_MASTER_PRESET_SET__AnalogSerialInput__, this );
    m_AnalogInputList.Add( PREVIEW_MASTER_PRESET_SET__AnalogSerialInput__, PREVIEW_MASTER_PRESET_SET );
    
    PREVIEW_MASTER_PRESET_SET_TAKE = new AnalogInput( PREVIEW_MASTER_PRESET_SET_TAKE__AnalogSerialInput__, this );
    m_AnalogInputList.Add( PREVIEW_MASTER_PRESET_SET_TAKE__AnalogSerialInput__, PREVIEW_MASTER_PRESET_SET_TAKE );
    
    MAIN_MASTER_PRESET_FB = new AnalogOutput( MAIN_MASTER_PRESET_FB__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( MAIN_MASTER_PRESET_FB__AnalogSerialOutput__, MAIN_MASTER_PRESET_FB );
    
    PREVIEW_MASTER_PRESET_FB = new AnalogOutput( PREVIEW_MASTER_PRESET_FB__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( PREVIEW_MASTER_PRESET_FB__AnalogSerialOutput__, PREVIEW_MASTER_PRESET_FB );
    
    MESSAGE_TXT = new InOutArray<StringOutput>( 1, this );
    for( uint i = 0; i < 1; i++ )
    {
        MESSAGE_TXT[i+1] = new StringOutput( MESSAGE_TXT__AnalogSerialOutput__ + i, this );
        m_StringOutputList.Add( MESSAGE_TXT__AnalogSerialOutput__ + i, MESSAGE_TXT[i+1] );
    }
    
    
    TO_LIVECORE = new InOutArray<StringOutput>( 1, this );
    for( uint i = 0; i < 1; i++ )
    {
        TO_LIVECORE[i+1] = new StringOutput( TO_LIVECORE__AnalogSerialOutput__ + i, this );
        m_StringOutputList.Add( TO_LIVECORE__AnalogSerialOutput__ + i, TO_LIVECORE[i+1] );
    }
    
    
    FROM_LIVECORE = new InOutArray<BufferInput>( 1, this );
    for( uint i = 0; i < 1; i++ )
    {
        // The receive buffer holds up to 1000 characters of unparsed reply text.
        FROM_LIVECORE[i+1]  = new BufferInput( FROM_LIVECORE__AnalogSerialInput__ + i, FROM_LIVECORE__AnalogSerialInput__, 1000, this );
        m_StringInputList.Add( FROM_LIVECORE__AnalogSerialInput__ + i, FROM_LIVECORE[i+1] );
    }
    
    
    // Each element of a button array shares one handler, which finds the pushed element through
    // GetLastModifiedArrayIndex.
    REFRESH_ALL.OnDigitalPush.Add( new InputChangeHandlerWrapper( REFRESH_ALL_OnPush_0, false ) );
    for( uint i = 0; i < 8; i++ )
        MASTER_PRESET_FOR_SCREENX_ENABLE_PB[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( MASTER_PRESET_FOR_SCREENX_ENABLE_PB_OnPush_1, false ) );
        
    for( uint i = 0; i < 8; i++ )
        MASTER_PRESET_FOR_SCREENX_DISABLE_PB[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( MASTER_PRESET_FOR_SCREENX_DISABLE_PB_OnPush_2, false ) );
        
    MAIN_MASTER_PRESET_SET.OnAnalogChange.Add( new InputChangeHandlerWrapper( MAIN_MASTER_PRESET_SET_OnChange_3, false ) );
    PREVIEW_MASTER_PRESET_SET.OnAnalogChange.Add( new InputChangeHandlerWrapper( PREVIEW_MASTER_PRESET_SET_OnChange_4, false ) );
    PREVIEW_MASTER_PRESET_SET_TAKE.OnAnalogChange.Add( new InputChangeHandlerWrapper( PREVIEW_MASTER_PRESET_SET_TAKE_OnChange_5, false ) );
    for( uint i = 0; i < 1; i++ )
        FROM_LIVECORE[i+1].OnSerialChange.Add( new InputChangeHandlerWrapper( FROM_LIVECORE_OnChange_6, false ) );
        
    // The NVRAM structure declares no fields, so the module keeps nothing in nonvolatile memory.
    _SplusNVRAM.PopulateCustomAttributeList( true );
    
    NVRAM = _SplusNVRAM;
    
}

public override void LogosSimplSharpInitialize()
{
    
    
}

/// <summary>
/// Passes the instance name, reference and string encoding straight to SplusObject.
/// </summary>
public UserModuleClass_LIVECORE_MASTER_PRESET_V4_02 ( string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}




/// <summary>
/// Returns 1 for null and 0 otherwise, giving an integer result in place of a bool.
/// </summary>
public int IsNull(object obj){ return (obj == null) ? 1 : 0; }
[SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ){}
        
        
    };
    /// <summary>
    /// Wraps CEvent so that Reset, Set and Wait return 1 or 0 instead of a bool.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__() : base() {}
        public new void Close() { base.Close(); }
    
        public new int Reset() { return (base.Reset() == true) ? 1 : 0; }
        public new int Set() { return (base.Set() == true) ? 1 : 0; }
        public new int Wait( int timeOutInMs ) { return (base.Wait( timeOutInMs ) == true) ? 1 : 0; }
    }
    /// <summary>
    /// Wraps CMutex so that WaitForMutex returns 1 or 0 instead of a bool.
    /// </summary>
    public class __CMutex__ : CMutex
    {
        public __CMutex__() : base() {}
        public new void Close() { base.Close(); }
        public new void ReleaseMutex() { base.ReleaseMutex(); }
        
        public new int WaitForMutex() { return (base.WaitForMutex() == true) ? 1 : 0; }
    }
    
}
}
