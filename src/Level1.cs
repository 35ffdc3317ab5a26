/*
 * The level state for the first level, adding string and integer data fields.
 */
using System;
using UnityEngine;
public class Level1 : LevelState
{
    private int id = 1;
    private String name = "test";
    public string strdata = "data";
    public int intdata = 42;
}
