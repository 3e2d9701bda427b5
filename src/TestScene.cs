/*
 * Test harness whose two buttons switch the assigned tile between Shake and Normal status.
 */
using BrideRia;
using UnityEngine;

public class TestScene : UnityEngine.MonoBehaviour
{
	public MTTile tile;
	void Start()
	{

	}

	void Update()
	{
	}

	public void OnTest1Button()
	{
		tile.ChangeStatus(MTTile.Status.Shake);
	}

	public void OnTest2Button()
	{
		tile.ChangeStatus(MTTile.Status.Normal);
	}
}
