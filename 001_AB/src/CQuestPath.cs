/*
 * Stores an ordered list of up to seven tile positions plus one direction. Add fills the list in
 * order, GetLocation reads it back by index, and the copy constructor copies only the filled
 * entries.
 */
using UnityEngine;

public class CQuestPath {
    private SVectorI2[] arrayLocation;
    private int length;
    private DIRECTION direction;
    
    public CQuestPath() {
        this.length = 0;
        this.arrayLocation = new SVectorI2[7];
        this.direction = DIRECTION.DIRECTION_NONE;
    }
    
    public CQuestPath(CQuestPath src) {
        this.length = src.length;
        this.arrayLocation = new SVectorI2[7];
        // Only entries below length are copied, so the unused slots stay at their default value.
        for (int i = 0; i < this.length; i++) {
            this.arrayLocation[i] = src.arrayLocation[i];
        }
        this.direction = src.direction;
    }
    
    public int GetLength() {
        return this.length;
    }
    
    public SVectorI2 GetLocation(int order) {
        // An out-of-range index asserts and then reads entry 0 instead. On an empty path this
        // returns the array's default value.
        if (order < 0 || order >= this.length) {
            Global.Assert(false);
            order = 0;
        }
        return this.arrayLocation[order];
    }
    
    public DIRECTION GetDirection() {
        return this.direction;
    }
    
    public void SetDirection(DIRECTION direction) {
        this.direction = direction;
    }
    
    public void Add(SVectorI2 tilePosition) {
        // When all seven slots are full, the position is dropped and length stays the same.
        if (this.length < 0 || this.length >= this.arrayLocation.Length) {
            Global.Assert(false);
            return;
        }
        this.arrayLocation[this.length] = tilePosition;
        this.length++;
    }
}
