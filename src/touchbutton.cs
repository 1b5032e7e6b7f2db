/*
 * Pairs of handlers that set the shared spiel flags gasdown, brdown, ldown and rdown to 1, and
 * back to 0.
 */
using UnityEngine;

[System.Serializable]
public class touchbutton : MonoBehaviour {

public void Start () {

}

public void Update () {

}


public void GasDown() {
spiel.gasdown = 1;
}

public void GasUp() {
spiel.gasdown = 0;
}

public void BrakeDown() {
spiel.brdown = 1;
}

public void BrakeUp() {
spiel.brdown = 0;
}

public void leftd() {
spiel.ldown = 1;
}

public void leftu() {
spiel.ldown = 0;
}

public void rightd() {
spiel.rdown = 1;
}

public void rightu() {
spiel.rdown = 0;
}
}
