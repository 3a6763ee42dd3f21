namespace MixerNativeLibrary
{
    /// <summary>
    /// Destination types run 0x0 to 0x8 and source types 0x1000 to 0x100A; FIRST and LAST share
    /// values with real members, so range checks are inclusive.
    /// </summary>
    public enum MIXERLINE_COMPONENTTYPE
    {
        DST_FIRST  = 0x00000000,   // first valid destination type
        DST_UNDEFINED= 0x00000000,   // undefined destination type
        DST_DIGITAL  = 0x00000001,   // digital destination (eg digital speakers)
        DST_LINE     = 0x00000002,   // line-level destination (ie line-in jack)
        DST_MONITOR  = 0x00000003,   // monitor destination (ie master out)
        DST_SPEAKERS = 0x00000004,   // speakers destination
        DST_HEADPHONES= 0x00000005,   // headphones destination
        DST_TELEPHONE= 0x00000006,   // telephone line destination
        DST_WAVEIN   = 0x00000007,   // waveform-audio input destination
        DST_VOICEIN  = 0x00000008,   // voice input destination
        DST_LAST       = 0x00000008,   // last valid destination type

        SRC_FIRST       = 0x00001000,   // first valid source type
        SRC_UNDEFINED   = 0x00001000,   // undefined source type
        SRC_DIGITAL     = 0x00001001,   // digital source (eg CD digital out)
        SRC_LINE        = 0x00001002,   // line-level source (ie line-in jack)
        SRC_MICROPHONE  = 0x00001003,   // microphone source
        SRC_SYNTHESIZER = 0x00001004,   // synthesizer-out source
        SRC_COMPACTDISC = 0x00001005,   // compact disc source
        SRC_TELEPHONE   = 0x00001006,   // telephone source
        SRC_PCSPEAKER   = 0x00001007,   // PC-speaker source
        SRC_WAVEOUT     = 0x00001008,   // waveform-audio output source
        SRC_AUXILIARY   = 0x00001009,   // auxiliary audio source
        SRC_ANALOG      = 0x0000100A,   // analog audio source
        SRC_LAST        = 0x0000100A,   // last valid source type
    }

    /// <summary>
    /// Backed by uint because SOURCE sets the top bit, 0x80000000, which is beyond the range of
    /// int.
    /// </summary>
    public enum MIXERLINE_LINEFLAG : uint
    {
        ACTIVE = 0x00000001,
        DISCONNECTED = 0x00008000,
        SOURCE = 0x80000000
    }

    /// <summary>
    /// The low four bits, QUERYMASK, select the query kind; VALUE is zero, so it is what you get
    /// when no bits are set.
    /// </summary>
    public enum MIXER_SETCONTROLDETAILSFLAG
    {
        VALUE = 0x00000000,
        CUSTOM = 0x00000001,
        QUERYMASK = 0x0000000F
    }

    public enum MIXER_GETCONTROLDETAILSFLAG
    {
        VALUE = 0x00000000,
        LISTTEXT = 0x00000001,
        QUERYMASK= 0x0000000F
    }

    public enum MIXER_GETLINEINFOF
    {
        DESTINATION       = 0x00000000,
        SOURCE            = 0x00000001,
        LINEID            = 0x00000002,
        COMPONENTTYPE     = 0x00000003,   // MIXER_GETLINEINFOF_COMPONENTTYPE
        TARGETTYPE        = 0x00000004,   // MIXER_GETLINEINFOF_TARGETTYPE
        QUERYMASK         = 0x0000000F
    }

    public enum MIXER_GETLINECONTROLSFLAG
    {
        ALL               = 0x00000000,
        ONEBYID           = 0x00000001,
        ONEBYTYPE         = 0x00000002,
        QUERYMASK         = 0x0000000F
    }


    /// <summary>
    /// uint for the same top-bit reason. Each H value is its base type plus HANDLE, e.g. HWAVEOUT
    /// 0x90000000 = WAVEOUT 0x10000000 | 0x80000000; HMIXER equals HANDLE because MIXER is zero.
    /// </summary>
    public enum MIXER_OBJECTFLAG : uint
    {

		HANDLE     = 0x80000000,
		MIXER      = 0x00000000,
		HMIXER     = 0x80000000,
		WAVEOUT    = 0x10000000,
		HWAVEOUT   = 0x90000000,
		WAVEIN     = 0x20000000,
		HWAVEIN    = 0xA0000000,
		MIDIOUT    = 0x30000000,
		HMIDIOUT   = 0xB0000000,
		MIDIIN     = 0x40000000,
		HMIDIIN    = 0xC0000000,
		AUX        = 0x50000000,
    }


}
