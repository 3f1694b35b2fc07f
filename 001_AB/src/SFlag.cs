/*
 * Packs a fixed number of boolean flags into a byte array, one bit each, and reads or writes them
 * by ID or by whole byte.
 */
using UnityEngine;
using System;

[System.Serializable]
public struct SFlag
{
	public byte[] flag;
	
	public int flagNum;
	
	public SFlag(int flagNum){
		
		// Rounds up to whole bytes: 10 flags need (10+7)/8 = 2 bytes.
		flag = new byte[ (flagNum+7)/8 ];
		this.flagNum = flagNum;
	}
	

	public void Clear(){
		for( int i = 0 ; i < flag.Length ; ++i ){
			flag[i] = 0;
		}
	}
	
	public void Set( int ID , bool b ){
		// ID 10 gives byte 1, bit 2.
		int row       = ID>>3;
		int byteTable = ID & 7;
		Global.Assert( row < flagNum );
		
		byte p = flag[row];
		if( b == true ) flag[row] = (byte)(p|(1<<( byteTable )));
		else flag[row] = (byte)(p&(~ (1<<( byteTable ))));
	}
	
	public bool Get( int ID ){
		
		int row       = ID>>3;
		int byteTable = ID & 7;
		Global.Assert( row < flagNum );
		
		return ((flag[row]>>(byteTable))&1) > 0;
	}
	
	public void SetByte( int bytePos , byte _flag ){
		Global.Assert( bytePos < flagNum );
		flag[bytePos] = _flag;
	}
	public byte GetByte( int bytePos ){
		Global.Assert( bytePos < flagNum );
		return flag[bytePos];
	}
};
