/// <summary>
/// Explicit zeros pin the first value of each enum; other values follow by one, so reordering
/// changes stored numbers.
/// </summary>
public enum ButtonAction { Pressed = 0, UpFrame, DownFrame}
public enum DeadzoneType { AxialClip = 0, CircularClip, CircularMap }
public enum OuyaAxis { LX = 0, LY, RX, RY, LT, RT, DX, DY }
public enum OuyaButton { O=0, U, Y, A, 
	LB, RB, 
	L3, R3, 
	LT, RT, 
	DU, DD, DL, DR, 
	START, SELECT, SYSTEM
}
public enum OuyaJoystick { LeftStick=0, RightStick, DPad }
/// <summary>
/// Entries are grouped by platform; a new entry in the middle shifts the numbers of all later ones.
/// </summary>
public enum OuyaMapType { 
				 	  // Format for this comment is:
                      // [ MAPPING_TYPE ] [ JOYSTICK_NAME(s)???] "Example Device(s) That Use that type"
	GameStick_CONSOLE,// [ GameStick_CONSOLE ] [ ("Game"), ("-stick 3") ]
	Ouya_CONSOLE,	  // [ Ouya_CONSOLE ] [Ouya Game Controller]
	Generic_ANDROID,  // [ Generic_ANDROID ] [ ("Generic X") (gamepad), ("Generic X-Box") , (OUYA Controler) ]
	Broadcom_ANDROID, // [ Broadcom_ANDROID ] [ ("Broadcom Bluetooth HID") ]
	MogaPro_ANDROID,  // [ MogaPro_ANDROID ] [ ("Moga Pro Power A") ]
	PS3_ANDROID,      // [ PS3_ANDROID ] [ ("PLAYSTATION(R)3 Controller") ]
	XBOX360_ANDROID_wireless, // [ XBOX360_ANDROID_wireless ] [ ("Xbox 360 Wireless Receiver")
	XBOX360_ANDROID,  // [ XBOX360_ANDROID ] [ ("Xbox 360 Wireless Receiver") ]
	
	Ouya_WIN,		  // [ Ouya_WIN ] [ ("OUYA Game Controller") ]
	GameStick_WIN,	  // [ GameStick_WIN ] [ ("Game-stick 3401") ]
	PS3_WIN,		  // [ PS3_WIN ] [ ("Controller (Sony PLAYSTATION(R)3 Controller)") ]
	XBox360_WIN, 	  // [ XBox360_WIN] [ ("Controller (XBOX 360 For Windows)") ]
	MotionInJoy_WIN,  // [ MotionInJoy_WIN ] 
	
	GameStick_OSX,	  // [ GameStick_OSX ]
	PS3_OSX,		  // [ PS3_OSX ]
	TattieBogle_OSX,  // [ TattieBogle_OSX ]
	Unknown,
	None
}
/// <summary>
/// None is zero, so P01 to P04 are 1 to 4.
/// </summary>
public enum OuyaPlayer { None = 0, P01, P02, P03, P04, P05, P06, P07, P08, P09, P10, P11 }
public enum OuyaTrigger { Left = 0, Right = 1 }
