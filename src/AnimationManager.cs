using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml;

//This file manages all the different animation state files and reads from them appropriately.

public class AnimationManager : ExtendedBehaviour {
	
	/// <summary>
	/// One table per creature type, all parsed once in Awake. GetStates hands out these same lists
	/// rather than copies.
	/// </summary>
	public ArrayList BipedSharedStates = new ArrayList();
	public ArrayList GeneralMuckingtonStates = new ArrayList();
	public ArrayList MuckCritterStates = new ArrayList();
	public ArrayList SpasticCritterStates = new ArrayList();
	public ArrayList MuckManStates = new ArrayList();
	public ArrayList SludgeSlingerStates = new ArrayList();
	public ArrayList WelkCommanderStates = new ArrayList();
	public ArrayList WelkEliteStates = new ArrayList();
	public ArrayList WelkGuardStates = new ArrayList();
	
	void Awake() {
		LoadStates(GlobalRegistry.BipedShared, BipedSharedStates);
		LoadStates(GlobalRegistry.GeneralMuckington, GeneralMuckingtonStates);
		LoadStates(GlobalRegistry.MuckCritter, MuckCritterStates);
		LoadStates(GlobalRegistry.SpasticCritter, SpasticCritterStates);
		LoadStates(GlobalRegistry.MuckMan, MuckManStates);
		LoadStates(GlobalRegistry.SludgeSlinger, SludgeSlingerStates);
		LoadStates(GlobalRegistry.WelkCommander, WelkCommanderStates);
		LoadStates(GlobalRegistry.WelkElite, WelkEliteStates);
		LoadStates(GlobalRegistry.WelkGuard, WelkGuardStates);
	}
	
	/// <summary>
	/// stateString holds XML text, not a file path; it is parsed in memory from the registry
	/// constant.
	/// </summary>
	void LoadStates(string stateString, ArrayList array) {
		
		XmlDocument document = new XmlDocument();
		// With no resolver, DTDs or external entities named in the XML are not fetched.
		document.XmlResolver = null;
		
		byte[] bytes = null;
		// GetBytes never returns null, so the check below never fires. Non-ASCII characters become
		// '?'.
		bytes = System.Text.Encoding.ASCII.GetBytes(stateString);
		
		if (bytes == null) {
			Debug.LogError("Using wrong animation name!");
			return;
		}
		
		MemoryStream stream = new MemoryStream(bytes);
		StreamReader sr = new StreamReader(stream);
		
		document.Load(sr);
		
		sr.Close();
		stream.Close();
		
		//Get all state nodes.
		XmlNodeList nodes = document.GetElementsByTagName("state");
		
		//loop through the state nodes and get info from attributes.
		foreach (XmlNode node in nodes) {
			XmlElement element = (XmlElement)node;
			
			AnimState state = new AnimState();
			
			//Set up basic state vars
			state.name = element.GetAttribute("name");
			state.animName = element.GetAttribute("animation");
			// priority, hold, blend, looping and speed are required. A missing or malformed one
			// throws FormatException and stops loading of every table after it. Decimals are read
			// with a point whatever the culture.
			state.priority = System.Convert.ToInt16(element.GetAttribute("priority"));
			state.hold = (float)System.Convert.ToDouble(element.GetAttribute("hold"), System.Globalization.CultureInfo.InvariantCulture);
			state.blend = (float)System.Convert.ToDouble(element.GetAttribute("blend"), System.Globalization.CultureInfo.InvariantCulture);
			state.looping = System.Convert.ToBoolean(element.GetAttribute("looping"));
			state.speed = (float)System.Convert.ToDouble(element.GetAttribute("speed"), System.Globalization.CultureInfo.InvariantCulture);
			
			//Get walk and run speed if we are using the walk and run states
			if (element.HasAttribute("walkSpeed")) {
				state.walkSpeed = (float)System.Convert.ToDouble(element.GetAttribute("walkSpeed"), System.Globalization.CultureInfo.InvariantCulture);
			}
			
			if (element.HasAttribute("runSpeed")) {
				state.runSpeed = (float)System.Convert.ToDouble(element.GetAttribute("runSpeed"), System.Globalization.CultureInfo.InvariantCulture);
			}
			
			//Add to list.
			array.Add(state);
			
		}
		
	}

	/// <summary>
	/// The names here must match AnimStatesFilePath values set in the inspector; any other name
	/// gives null.
	/// </summary>
	public ArrayList GetStates(string AnimStatesFilePath) {
		if (AnimStatesFilePath == "BipedShared") {
			return BipedSharedStates;
		}

		if (AnimStatesFilePath == "GeneralMuckington") {
			return GeneralMuckingtonStates;
		}

		if (AnimStatesFilePath == "MuckCritter") {
			return MuckCritterStates;
		}

		if (AnimStatesFilePath == "SpasticCritter") {
			return SpasticCritterStates;
		}

		if (AnimStatesFilePath == "MuckMan") {
			return MuckManStates;
		}

		if (AnimStatesFilePath == "SludgeSlinger") {
			return SludgeSlingerStates;
		}

		if (AnimStatesFilePath == "WelkCommander") {
			return WelkCommanderStates;
		}

		if (AnimStatesFilePath == "WelkElite") {
			return WelkEliteStates;
		}

		if (AnimStatesFilePath == "WelkGuard") {
			return WelkGuardStates;
		}

		Debug.LogError("Wrong AnimStatesFilePath assigned!");
		return null;
	}
	
}
