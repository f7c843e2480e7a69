//Stand-in for Photon PUN classic: the room lives in this process, with the host peer and one client peer.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public enum PhotonTargets
{
	Others
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public static class PhotonNetwork
{
	public static bool offlineMode = true;

	//True while the running peer is the host
	public static bool isMasterClient = true;
}

public static class SceneManagerHelper
{
	public static string ActiveSceneName { get { return SceneManager.s_activeScene; } }
}

public class PhotonView : UnityEngine.MonoBehaviour
{
	private static List<PhotonView> s_views = new List<PhotonView>();

	//The peer that was running when Awake ran
	private bool m_onHost;

	public int viewID;
	public bool isMine = true;

	private void Awake()
	{
		m_onHost = PhotonNetwork.isMasterClient;
		s_views.Add(this);
	}

	//The view with that id on the running peer, or null
	public static PhotonView Find(int a_viewID)
	{
		return s_views.Find(a_view => a_view && a_view.viewID == a_viewID && a_view.m_onHost == PhotonNetwork.isMasterClient);
	}

	//Runs the [PunRPC] method on every copy of this view on the other peer, as that peer
	public void RPC(string a_methodName, PhotonTargets a_targets, params object[] a_args)
	{
		foreach(PhotonView view in s_views.FindAll(a_view => a_view && a_view.viewID == viewID && a_view.m_onHost != m_onHost))
		{
			bool wasHost = PhotonNetwork.isMasterClient;
			PhotonNetwork.isMasterClient = view.m_onHost;

			foreach(Component component in view.gameObject.m_components.ToArray())
			{
				MethodInfo method = Engine.Method(component, a_methodName);
				if(method != null && method.IsDefined(typeof(PunRPC)))
				{
					Engine.Invoke(component, method, a_args);
				}
			}
			PhotonNetwork.isMasterClient = wasHost;
		}
	}
}
