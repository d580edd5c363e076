/*
 * Data asset holding a project name, a year kept as text, and developer names.
 */
using UnityEngine;
using System.Collections.Generic;

public class PelnerioGameSettings : ScriptableObject
{
	public string projectName;
	public string developmentYear;
	public string developerName = "Dallefen Games";
	public List<string> developers;
}
