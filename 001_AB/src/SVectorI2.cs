/*
 * Two-dimensional integer vector value type with component-wise arithmetic, scalar multiply and
 * divide, and equality by both components.
 */
using UnityEngine;
using System;

/**
 *	SVectorI2	符号付き整数をもつ2次元ベクトル
 */
[System.Serializable]
public struct SVectorI2
{
	public int x;
	public int y;
	
	public SVectorI2(int x,int y){
		this.x = x;
		this.y = y;
	}
	/// <summary>
	/// one and zero return copies of these stored values, since the type is a struct.
	/// </summary>
	private static SVectorI2 _one = new SVectorI2(1,1);
	private static SVectorI2 _zero = new SVectorI2(0,0);
	
	public static SVectorI2 one{ get { return _one; } }
	public static SVectorI2 zero{ get { return _zero; } }
		
	public void Set( int x , int y ){
		this.x = x;
		this.y = y;
	}
	
	public override bool Equals(object obj){
		if( obj is SVectorI2 ){
			return this.Equals((SVectorI2)obj);
		}
		return false;
	}
	public bool Equals(SVectorI2 a){
		return ( a.x == x && a.y == y );
	}
	
	public override int GetHashCode(){
		// Equal vectors give equal hashes; mirrored pairs such as (1,2) and (2,1) also share a
		// hash.
		return x ^ y;
	}
	
	public override string ToString(){
		return "( "+x+", "+y+" )";
	}
	
	public static SVectorI2 operator - ( SVectorI2 a ) { 
		return new SVectorI2( -a.x , -a.y );
	}
		
	public static bool operator == ( SVectorI2 a , SVectorI2 b ){
		return a.Equals(b);
	}
	public static bool operator != ( SVectorI2 a , SVectorI2 b ){
		return !a.Equals(b);
	}
	
	public static SVectorI2 operator + ( SVectorI2 a , SVectorI2 b ) { 
		return new SVectorI2( a.x + b.x , a.y + b.y );
	}
	public static SVectorI2 operator - ( SVectorI2 a , SVectorI2 b ) { 
		return new SVectorI2( a.x - b.x , a.y - b.y );
	}
	public static SVectorI2 operator * ( SVectorI2 a , int b ) { 
		return new SVectorI2( a.x * b , a.y * b );
	}
	public static SVectorI2 operator / ( SVectorI2 a , int b ) { 
		// Integer division truncates toward zero per component, e.g. (5,-5)/2 gives (2,-2); a
		// divisor of 0 throws DivideByZeroException.
		return new SVectorI2( a.x / b , a.y / b );
	}
};
