/*
 * A kit: its name, shirt texture and crest sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class Equipacion {

    public string name;
    public Texture equipacion;
    public Sprite iconoEquipacion;
}
