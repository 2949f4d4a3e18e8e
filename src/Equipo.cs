using System;

[Serializable]
public class Equipo {

    public string Name;
    public int TeamValue;
    public int Division;
    public string EquipLocal; // nombre de una Equipacion
    public string EquipVisitante;
}
