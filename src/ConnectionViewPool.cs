/*
 * Keeps every ConnectionView it has instantiated from the prefab and hands them out again. Lookups
 * are linear scans of the list that Awake creates, so both static methods need Awake to have run
 * first.
 */
using UnityEngine;
using System.Collections.Generic;
using PrineRex.Utils.Math;
using PrineRex.Utils.Behaviours;

public class ConnectionViewPool : Singleton<ConnectionViewPool>
{
	[SerializeField]
	private ConnectionView connectionViewPrefab;

	private List<ConnectionView> connectionViews;

	void Awake()
	{
		connectionViews = new List<ConnectionView>();
	}

	/// <summary>
	/// Returns the first view matching both tile and direction, or null if none matches.
	/// </summary>
	public static ConnectionView GetExistingConnectionView(int tileID, Point2D direction)
	{
		foreach (ConnectionView connectionView in Instance.connectionViews)
		{
			if (connectionView.tileID == tileID && connectionView.direction == direction)
				return connectionView;
		}

		return null;
	}

	public static ConnectionView GetNewConnectionView(Transform parentTransform)
	{
		foreach (ConnectionView connectionView in Instance.connectionViews)
		{
			// A view counts as free only when it is neither visible nor active. Otherwise a new
			// one is instantiated under parentTransform and added to the list. A reused view keeps
			// its existing parent.
			if (!connectionView.IsVisible && !connectionView.active)
				return connectionView;
		}

		ConnectionView newConnectionView = GameObject.Instantiate(Instance.connectionViewPrefab, parentTransform);
		Instance.connectionViews.Add(newConnectionView);
		return newConnectionView;
	}
}
