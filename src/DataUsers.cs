/*
 * Wraps the user list for JSON, copying between the list and an array on each get and set of
 * instances.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DataUsers : IDataCollection<DataUser> {
	
	public List<DataUser> users = new List<DataUser>();

	#region IDataCollection implementation

	public DataUser[] instances {
		get {
			return users.ToArray();
		}
		set {
			users = new List<DataUser> (value);
		}
	}

	#endregion
}
