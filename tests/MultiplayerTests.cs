/*
 * Builds a host copy and a client copy of one enemy, one line and one player, sharing view ids 1
 * to 3, so that PhotonView.RPC can reach the matching copy on the other peer. Each test acts on
 * one copy and checks that the other copy follows.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One scene holds the host's copy and the client's copy of each object; no frames run, or the copies would touch.
/// </summary>
public class MultiplayerTests
{
	private Enemy m_hostEnemy, m_clientEnemy;
	private EnemyLine m_hostLine, m_clientLine;
	private Player m_hostPlayer, m_clientPlayer;

	public MultiplayerTests()
	{
		GameObject root = TestScene.Load();
		// Offline mode is off, so NetworkManager.IsMultiplayerGame is true.
		PhotonNetwork.offlineMode = false;
		TestScene.AddGame(root);
		m_hostEnemy = Layout.AddEnemy(root, 1);
		m_hostLine = Layout.AddLine(root, 2);
		m_hostPlayer = Layout.AddPlayer(root, 3, Vector3.zero);
		// The player belongs to the client, so the host's copy is marked not its own and the host
		// never aims at it itself.
		m_hostPlayer.photonView.isMine = false;
		root.SetActive(true);

		// PhotonView.Awake records which peer is running, so the flag must stay false until
		// clientRoot has been activated.
		PhotonNetwork.isMasterClient = false;
		// Layout.Root starts no new scene load, which would make the host objects read as
		// destroyed.
		GameObject clientRoot = Layout.Root();
		m_clientEnemy = Layout.AddEnemy(clientRoot, 1);
		m_clientLine = Layout.AddLine(clientRoot, 2);
		m_clientPlayer = Layout.AddPlayer(clientRoot, 3, Vector3.zero);
		clientRoot.SetActive(true);
		PhotonNetwork.isMasterClient = true;
	}

	[Fact]
	public void HostTurnsTheEnemyOnAndOff_TheClientMirrorsIt()
	{
		m_hostEnemy.TurnOn();
		Assert.True(m_clientEnemy.IsActive);
		// Vector3 equality here is exact field by field, so the client must receive the host's
		// values rather than roll its own.
		Assert.Equal(m_hostEnemy.transform.position, m_clientEnemy.transform.position);
		Assert.Equal(m_hostEnemy.IdealDir, m_clientEnemy.IdealDir);
		Assert.Equal(m_hostEnemy.transform.forward, m_clientEnemy.transform.forward);
		Assert.Equal(m_hostEnemy.Speed, m_clientEnemy.Speed);
		Assert.False(m_clientEnemy.PlayerDetected);

		m_hostEnemy.Wipeout();
		Assert.False(m_clientEnemy.gameObject.activeSelf);
		Assert.Equal(1, m_clientEnemy.m_currentLevel);
		Assert.Equal(1, m_hostEnemy.m_currentLevel);

		m_hostEnemy.TurnOn();
		Assert.True(m_clientEnemy.m_enemyLevels[1].gameObject.activeSelf);
	}

	[Fact]
	public void ClientOwningThePlayer_MakesTheHostCopyCharge()
	{
		m_hostEnemy.TurnOn();

		// Acting as the client, the RPC runs on the host copy with the flag switched to host for
		// the call.
		PhotonNetwork.isMasterClient = false;
		m_clientEnemy.transform.position = new Vector3(1, 2, 0);
		m_clientEnemy.AimForPlayer(m_clientPlayer);
		PhotonNetwork.isMasterClient = true;

		Assert.True(m_hostEnemy.PlayerDetected);
		Assert.Same(m_hostPlayer, m_hostEnemy.Target);
		Assert.Equal(m_clientEnemy.IdealDir, m_hostEnemy.IdealDir);
		Assert.Equal(m_clientEnemy.Speed, m_hostEnemy.Speed);
		EnemyBomb bomb = m_hostEnemy.m_enemyLevels[0].BombReference;
		Assert.True(bomb.IsActive);
		// The bomb drops at the client copy's position, not the host enemy's own position.
		Assert.Equal(new Vector3(1, 2, 0), bomb.transform.position);
	}

	[Fact]
	public void HostTurnsTheLineOn_TheClientGetsTheSameSweep()
	{
		m_hostLine.TurnOn();
		Assert.True(m_clientLine.IsActive);
		Assert.Equal(m_hostLine.transform.position, m_clientLine.transform.position);
		Assert.Equal(m_hostLine.transform.eulerAngles, m_clientLine.transform.eulerAngles);
		Assert.Equal(m_hostLine.Speed, m_clientLine.Speed);
		// m_gotoPos is private and read by name, so renaming the field breaks this test.
		System.Reflection.FieldInfo gotoPos = typeof(EnemyLine).GetField("m_gotoPos", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		Assert.Equal(gotoPos.GetValue(m_hostLine), gotoPos.GetValue(m_clientLine));
	}
}
