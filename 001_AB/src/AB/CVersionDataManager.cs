/*
 * Holds the version table that every fixed-data manager reads in StartLoad to pick its cache
 * version. It loads VersionData2.unity3d through CManager with DEFINITLY_LOAD_VER, so that file is
 * always downloaded and never cached. CompleteProccess stores the decoded CVersionData. Because
 * GetVersion reads versionData, which starts null, this load must complete before any other
 * manager's StartLoad.
 */
using System;
using UnityEngine;


namespace AB
{
	public static class CVersionDataManager
	{
		private static bool _isLoading;
		private static bool _isWaiting;

		public static CVersionData versionData = null;

		/// <summary>
		/// Values index topPosition, so their order must match the decoded table; NUM is 58 and
		/// ends the list.
		/// </summary>
		public enum VERSION_DATA : ushort {
			AREA = 0,
			BANNER,
			BOOTY,
			CHALLENGE,
			CHARACTER,
			CHARACTERISTIC,
			COSTUME,
			CUSTOMER,
			DEGREE,
			EVENTCHARACTER,
			EVENTCUSTOMER,
			EVENTDELIVER,
			EVENTREQUEST,
			EXCHANGE,
			FACILITY,
			FAUNA,
			GACHA,
			GACHARANK,
			GENERALSTORE,
			GROUND,
			GROWTHCURVE,
			GUERRILLASCHEDULE,
			HIGHWAY,
			HUNT,
			HUNTGRADE,
			HUNTPOINTREWARD,
			HUNTRANKINGREWARD,
			HUNTRELATION,
			INFLUENCE,
			ITEM,
			ITEMRANK,
			LOGINBONUS,
			MAPCOMPOSITION,
			MAPPRODUCT,
			MIXRESULT,
			MONSTER,
			MONSTERMODEL,
			PAMELASHOP,
			PANEL,
			PARAMETER,
			POT,
			PRIZECODE,
			PROPERTY,
			PURCHASELIMITED,
			PURCHASESERVICE,
			QUALITY,
			QUEST,
			RECIPEBOOK,
			RECIPE,
			REGION,
			REQUEST,
			REWARD,
			REWARDGROUP,
			SKILL,
			SORTLIST,
			SORTPROPERTY,
			URL,
			WORLD,
			NUM,
		};
		
		public static int GetVersion ( VERSION_DATA type , ushort detailNo )
		{
			return ( versionData.GetVersion( type , detailNo ) );
		}
		
		/// <summary>
		/// version is one flat array. topPosition[t] is where type t starts and topPosition[t + 1]
		/// where the next type begins: with topPosition[3] = 10 and topPosition[4] = 12, CHALLENGE
		/// with detailNo 1 reads version[11].
		/// </summary>
		[Serializable]
		public class CVersionData
		{
			private int[] topPosition;
			private ushort[] version;

			public CVersionData()
			{
				// The extra slot lets topPosition[t + 1] exist for the last real type.
				topPosition = new int[ ( int )VERSION_DATA.NUM + 1 ];
				version = null;
			}
			
			public int GetVersion ( VERSION_DATA type , ushort detailNo ) {
				if( type < VERSION_DATA.NUM )
				{
					if( topPosition[ ( ushort )type ] + detailNo > topPosition[ (ushort)type + 1 ] )
					{
						Global.Assert( false , "VERSION_DATA( " + type.ToString() + " ) ushort detailNo( <color=green>" + detailNo + "</color> ) is orver limit!");
					}
				}
				else if( type == VERSION_DATA.NUM )
				{
					// NUM is accepted and always yields version 0.
					return( 0 );
				}
				else
				{
					Global.Assert( false , "VERSION_DATA( <color=green>" + type.ToString() + "</color> ) type is unknown!");
				}

				return( version[ topPosition[ ( ushort )type ] + detailNo ] );
			}
		}


		public static bool IsLoading { get { return _isLoading; } }
		public static bool IsWaiting { get { return _isWaiting; } }

		
		public static void Load () {
			CManager._isWaiting = true;
			_isWaiting = true;
		}


		public static void StartLoad () {
			if ( CManager._isLoading ) {
				Global.Warn( "Already Load <color=red>" + CManager.www.url + "</color>" );
				return;
			}
			
			// クラスリセット
			CManager._isLoadStart = true;	
			CManager._isLoading = true;
			CManager.progress = 0.0f;
			
			// データ設定
			CManager.SetUrl ( ( "VersionData2.unity3d" ) , CManager.DEFINITLY_LOAD_VER );
			
			_isLoading = true;
			_isWaiting = false;
		}
		
		
		/// <summary>
		/// _isLoading is cleared whether or not the decode produced data. No cache file exists to
		/// delete, since this download is never written to disk.
		/// </summary>
		public static void CompleteProccess ( byte[] cipherBytes ) {
			versionData = ( CVersionData )CGameData.ReadEncodedData<CVersionData>( cipherBytes );
			
			_isLoading = false;
		}
	}
}
