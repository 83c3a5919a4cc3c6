/*
 * Generic client for one resource type. It builds endpoint paths, sends them through the shared
 * DataContext and turns JSON replies into instances of T. Subclasses supply the collection and
 * instance paths, because the base versions are empty. Add, Edit and Reload overwrite the passed
 * instance in place with the reply, so callers keep the same object.
 */
using UnityEngine;

[System.Serializable]
public class DataHandler<T, U> : ScriptableObject where T: DataInstance where U: IDataCollection<T>
{ 
	public DataContext	context;

	public virtual string endPointCollection		{get {return string.Empty;}}
	public virtual string endPointInstance		{get {return string.Empty;}}

	public void Retrieve(System.Action<T[], WWW> done = null)
	{
		// The collection reply is parsed as the wrapper type U, because JsonUtility cannot parse a
		// bare top-level JSON array.
		this._Request(this.endPointCollection, (request) =>
		{
			U obj = JsonUtility.FromJson<U>(request.text);
			T[] instances = obj.instances;
			
			if (done != null)
				done(instances, request);
		});
	}

	public void Retrieve(int id, System.Action<T, WWW> done = null)
	{
		// For id 7 and an instance endpoint "ship", the path is "ship/7".
		this._Request(string.Format(this.endPointInstance + "/{0}", id), (request) =>
		{
			T instance = JsonUtility.FromJson<T>(request.text);
			
			if (done != null)
				done(instance, request);
		});
	}

	public void Retrieve(T instance, System.Action<T, WWW> done = null)
	{
		// Uses only the id; the passed object is not updated, and the callback gets a new T built
		// from the reply.
		this.Retrieve(instance.id, done);
	}

	public void Add(T instance, System.Action<T, WWW> done = null)
	{
		this._Request(this.endPointInstance, instance.GetForm(), (request) =>
		{
			JsonUtility.FromJsonOverwrite(request.text, instance);
			
			if (done != null)
				done(instance, request);
		});
	}

	public void Edit(T instance, System.Action<T, WWW> done = null)
	{
		this._Request(string.Format(this.endPointInstance + "/{0}", instance.id), instance.GetForm(), (request) =>
		{
			JsonUtility.FromJsonOverwrite(request.text, instance);
			
			if (done != null)
				done(instance, request);
		});
	}

	public void Delete(T instance, System.Action<T, WWW> done = null)
	{
		// Deletion is a GET to the "/delete" path, and the reply body is not read.
		this._Request(string.Format(this.endPointInstance + "/{0}/delete", instance.id), (request) =>
		{
			if (done != null)
				done(instance, request);
		});
	}

	public void Reload(T instance, System.Action<T, WWW> done = null)
	{
		this._Request(string.Format(this.endPointInstance + "/{0}", instance.id), (request) =>
		{
			JsonUtility.FromJsonOverwrite(request.text, instance);
			
			if (done != null)
				done(instance, request);
		});
	}

	/// <summary>
	/// Successful and failed replies are both handed on; callers check www.error.
	/// </summary>
	protected void _Request(string url, WWWForm form, System.Action<WWW> www=null)
	{
		System.Action<WWW> reply = (request) => 
		{
			if (www != null)
				www(request);
		};
		this.context.Request(url, form, reply, reply);
	}

	protected void _Request(string url, System.Action<WWW> www=null)
	{
		System.Action<WWW> reply = (request) => 
		{
			if (www != null)
				www(request);
		};
		this.context.Request(url, reply, reply);
	}
}
