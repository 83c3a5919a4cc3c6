/*
 * Sends HTTP requests to a base address joined with a relative path, and reports the outcome
 * through optional callbacks for success, failure, completion and progress. In the editor outside
 * play mode, the call blocks until the request finishes. In play mode, it runs as a coroutine on a
 * helper object that is created on first use. On both paths, either the error or the success
 * callback runs first, and then always.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenuAttribute]
public class DataContext : ScriptableObject
{
	/// <summary>
	/// Base address. Each request path is appended to it by plain string concatenation, so any
	/// separating slash must come from one of the two parts.
	/// </summary>
	public string url;

	/// <summary>
	/// Kept out of serialization, so it starts null and the first play-mode request creates the
	/// helper.
	/// </summary>
	[System.NonSerialized]
	public DataContextProxy proxy;

	public void Request(string uri, WWWForm form = null, System.Action<WWW> action = null, System.Action<WWW> error = null, System.Action<WWW> always = null, System.Action<float> download = null, System.Action<float> upload = null)
	{
		__Request(uri, form, action, error, always, download, upload);
	}

	public void Request(string uri, System.Action<WWW> action = null, System.Action<WWW> error = null, System.Action<WWW> always = null, System.Action<float> download = null, System.Action<float> upload = null)
	{
		__Request(uri, null, action, error, always, download, upload);
	}

	void __Request(string uri, WWWForm form = null, System.Action<WWW> action = null, System.Action<WWW> error = null, System.Action<WWW> always = null, System.Action<float> download = null, System.Action<float> upload = null)
	{
		// Editor outside play mode: the call spins in a loop until the request is done, reporting
		// progress on each pass.
		if (Application.isEditor && !Application.isPlaying)
		{
			WWW request = (form != null) ? new WWW(this.url + uri, form) : new WWW(this.url + uri);

			Debug.Log(string.Format("[E] requesting {0} {1}...", (form != null) ? "POST" : "GET", uri));

			while (!request.isDone)
			{
				// Download progress is reported while overall progress is below 1. Upload progress
				// is reported only once overall progress reaches 1.
				if (request.progress != 1.0f)
				{
					if (download != null)
						download(request.progress);
				}
				else if (request.uploadProgress != 0f)
				{
					if (upload != null)
						upload(request.uploadProgress);
				}
			}

			if (!string.IsNullOrEmpty(request.error))
			{
				Debug.LogError(string.Format("[E] error {0} {1} {2}...", (form != null) ? "POST" : "GET", uri, request.error));

				if (error != null)
					error(request);
			}
			else
			{
				Debug.Log(string.Format("[E] response {0} {1} {2}...", (form != null) ? "POST" : "GET", uri, request.text));

				if (action != null)
					action(request);
			}

			if (always != null)
				always(request);
		}
		else if (Application.isPlaying)
		{
			if (this.proxy == null)
			{
				// The helper only hosts coroutines, because StartCoroutine belongs to
				// MonoBehaviour and not to ScriptableObject.
				GameObject go = new GameObject("dataProxy", new System.Type[] { typeof(DataContextProxy) });

				this.proxy = go.GetComponent<DataContextProxy>();
			}

			this.proxy.StartCoroutine(__DoRequest(this.url + uri, form, action, error, always, download, upload));
		}
	}

	/// <summary>
	/// Receives the full address, already joined with url by the caller.
	/// </summary>
	System.Collections.IEnumerator __DoRequest(string uri, WWWForm form = null, System.Action<WWW> action = null, System.Action<WWW> error = null, System.Action<WWW> always = null, System.Action<float> download = null, System.Action<float> upload = null)
	{
		Debug.Log(string.Format("requesting {0} {1}...", (form != null) ? "POST" : "GET", uri));

		WWW request = (form != null) ? new WWW(uri, form) : new WWW(uri);

		if (request.progress != 1.0f)
		{
			if (download != null)
				download(request.progress);
		}
		else if (request.uploadProgress != 0f)
		{
			if (upload != null)
				upload(request.uploadProgress);
		}

		// Yielding the WWW suspends the coroutine until the request finishes.
		yield return request;

		if (request.progress != 1.0f)
		{
			if (download != null)
				download(request.progress);
		}
		else if (request.uploadProgress != 0f)
		{
			if (upload != null)
				upload(request.uploadProgress);
		}

		if (!string.IsNullOrEmpty(request.error))
		{
			Debug.LogError(string.Format("error {0} {1} {2}...", (form != null) ? "POST" : "GET", uri, request.error));

			if (error != null)
				error(request);
		}
		else
		{
			Debug.Log(string.Format("response {0} {1} {2}...", (form != null) ? "POST" : "GET", uri, request.text));

			if (action != null)
				action(request);
		}

		if (always != null)
			always(request);
	}
}
