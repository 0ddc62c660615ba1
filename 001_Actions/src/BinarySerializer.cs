/*
 * Writes objects to files and reads them back with the .NET BinaryFormatter, always through a
 * binder that resolves saved type names against the running assembly. Deserialize keeps a shared
 * static flag that says whether its last real read failed. Callers check that flag after getting
 * null, to tell a corrupt file from an absent one. ConfigSaveData is the small serializable record
 * saved this way: the chosen profile name and the build version string it was written under.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;

public static class BinarySerializer
{
	private static bool _isDataCorrupted = false;
	
	public static bool IsDataCorrupted
	{
		get { return _isDataCorrupted; }
	}
	
	public static void Serialize(object obj, string fileName)
	{
		FileStream fileStream = new FileStream(fileName, FileMode.Create);
		BinaryFormatter binarySerialize = new BinaryFormatter();
		binarySerialize.Binder = new VersionDeserializationBinder(); 
		try
		{
			binarySerialize.Serialize(fileStream, obj);
		}
		catch(SerializationException ex)
		{
			Debug.Log("Failed to serialize. Reason: " + ex.Message);
			// Only serialization errors are logged here. They are rethrown once the finally block
			// has closed the stream, and other exception types pass through without a log line.
			throw;
		}
		finally
		{
			fileStream.Close();
		}
	}
	
	public static object Deserialize(string fileName)
	{
		// A missing or zero-length file returns null without touching the corruption flag.
		if(!File.Exists(fileName) || new FileInfo(fileName).Length  == 0L)
		{
			return null;
		}
		
		FileStream fileStream = new FileStream(fileName, FileMode.Open);
		object obj = null;
		BinaryFormatter binaryDeserializer = new BinaryFormatter();
		binaryDeserializer.Binder = new VersionDeserializationBinder();
		
		try
		{
			_isDataCorrupted = false;
			obj = binaryDeserializer.Deserialize(fileStream);
		}
		catch(SystemException e)
		{
			_isDataCorrupted = true;
			obj = null;
			Debug.Log("Failed to deserialize. Reason: " + e.Message);
		}
		finally
		{
			fileStream.Close();
		}

		return obj;
	}
}

public sealed class VersionDeserializationBinder : SerializationBinder
{ 
    public override Type BindToType(string assemblyName, string typeName)
    { 
    	if(!String.IsNullOrEmpty(assemblyName) && !String.IsNullOrEmpty(typeName))
        {
        	// The recorded assembly name is replaced by the executing assembly's full name, so the
        	// type is looked up by type name within the current build.
        	assemblyName = Assembly.GetExecutingAssembly().FullName;
        	
        	return Type.GetType(String.Format("{0}, {1}", typeName, assemblyName)); 
        }
        
        return null; 
    }
}

[Serializable()]
public class ConfigSaveData
{
	private string _currentProfile = String.Empty;
	private string _version = "0.0";
	
	public string CurrentProfileName
	{
		get { return _currentProfile; }
		set { _currentProfile = value; }
	}
	
	public string Version
	{
		get { return _version; }
		set { _version = value; }
	}
}
