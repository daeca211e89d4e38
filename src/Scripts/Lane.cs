/*
 * Holds a lane's x and y coordinates, set by the constructor.
 */
using UnityEngine;

public class Lane {
    public float x;
    public float y;

    public  Lane(float x,float y){
        this.x=x;
        this.y=y;
    }
}
