/*
 * Represents one square cell of a world grid at integer coordinates, 100 units on a side in the XZ
 * plane. On start it moves to the cell's corner and adds a flat trigger box that reports a
 * UserShip entering or leaving through that ship's onSectorTransition event. Neighbour loading
 * asks the shared WorldSectorManager for the cell one step away, and the coordinate helpers turn
 * fractions of a cell into world positions.
 */
using UnityEngine;
using UnityEngine.Events;

public class Sector : MonoBehaviour {
  public enum Direction {
    North,
    NorthEast,
    East,
    SouthEast,
    South,
    SouthWest,
    West,
    NorthWest
  }
  const float SIZE = 100f;
  const float HALF_SIZE = 50f;
  public DataSectorEntities sector;
  public WorldSectorManager sectorManager;
  public System.Collections.Generic.List<Entity> entities = new System.Collections.Generic.List<Entity>();

  public void Start() {
    Debug.Log(string.Format("loaded sector {0} on {1},{2}", sector.id.ToString(), sector.x.ToString(), sector.y.ToString()));
    // Places the origin at the cell's minimum corner, so sector (2,-1) lands at world (200, 0,
    // -100).
    transform.position = GetGlobalCoord3d(0f, 0f);

    BoxCollider c = gameObject.AddComponent<BoxCollider>();
    // The box is offset by half a cell so it spans from this corner to the opposite one instead of
    // being centred on the corner.
    c.center = new Vector3(HALF_SIZE, 0f, HALF_SIZE);
    c.size = new Vector3(SIZE, 0.1f, SIZE);
    c.isTrigger = true;
  }

  public void LoadAll() {
    // Requests all eight surrounding cells, row by row from north-west, but not this cell itself.
    LoadNorthWest();
    LoadNorth();
    LoadNorthEast();
    LoadWest();
    LoadEast();
    LoadSouthWest();
    LoadSouth();
    LoadSouthEast();
  }

  public void LoadNorth() {
    __LoadSector(Direction.North);
  }
  public void LoadNorthEast() {
    __LoadSector(Direction.NorthEast);
  }
  public void LoadEast() {
    __LoadSector(Direction.East);
  }
  public void LoadSouthEast() {
    __LoadSector(Direction.SouthEast);
  }
  public void LoadSouth() {
    __LoadSector(Direction.South);
  }
  public void LoadSouthWest() {
    __LoadSector(Direction.SouthWest);
  }
  public void LoadWest() {
    __LoadSector(Direction.West);
  }
  public void LoadNorthWest() {
    __LoadSector(Direction.NorthWest);
  }
  /// <summary>
  /// North and South change y, East and West change x; y maps to world Z, so North lies toward
  /// positive Z.
  /// </summary>
  void __LoadSector(Direction dir) {
    switch (dir) {
      case Direction.North:
        sectorManager.LoadSector(sector.x, sector.y + 1);
        break;
      case Direction.NorthEast:
        sectorManager.LoadSector(sector.x + 1, sector.y + 1);
        break;
      case Direction.East:
        sectorManager.LoadSector(sector.x + 1, sector.y);
        break;
      case Direction.SouthEast:
        sectorManager.LoadSector(sector.x + 1, sector.y - 1);
        break;
      case Direction.South:
        sectorManager.LoadSector(sector.x, sector.y - 1);
        break;
      case Direction.SouthWest:
        sectorManager.LoadSector(sector.x - 1, sector.y - 1);
        break;
      case Direction.West:
        sectorManager.LoadSector(sector.x - 1, sector.y);
        break;
      case Direction.NorthWest:
        sectorManager.LoadSector(sector.x - 1, sector.y + 1);
        break;
    }
  }

  public bool IsNeighborOfCurrent() {
    // True when no sector is current, or when this cell is within one step on both axes, which
    // includes the current cell itself; with current (3,3), (4,2) passes and (5,3) does not.
    return sectorManager.currentSector == null || (Mathf.Abs(sectorManager.currentSector.sector.x - sector.x) <= 1 && Mathf.Abs(sectorManager.currentSector.sector.y - sector.y) <= 1);
  }

  public void Activate() {
    Debug.Log(string.Format("activating #{0}@{1},{2}", sector.id.ToString(), sector.x.ToString(), sector.y.ToString()));
    gameObject.SetActive(true);
  }

  public void Deactivate() {
    Debug.Log(string.Format("deactivating #{0}@{1},{2}", sector.id.ToString(), sector.x.ToString(), sector.y.ToString()));
    // Deactivating the GameObject also disables its trigger, so an inactive sector reports no ship
    // transitions.
    gameObject.SetActive(false);
  }

  public float GetGlobalX(float x) {
    // The argument is in cell units, not world units: sector.x 2 with x 0.5 gives 2*100 + 100*0.5
    // = 250.
    return sector.x * SIZE + SIZE * x;
  }

  public float GetGlobalY(float y) {
    return sector.y * SIZE + SIZE * y;
  }

  public Vector2 GetGlobalCoord(Vector2 coord) {
    return GetGlobalCoord(coord.x, coord.y);
  }

  public Vector2 GetGlobalCoord(float x, float y) {
    return new Vector2(GetGlobalX(x), GetGlobalY(y));
  }

  public Vector3 GetGlobalCoord3d(Vector2 coord) {
    return GetGlobalCoord3d(coord.x, coord.y);
  }

  public Vector3 GetGlobalCoord3d(float x, float y) {
    return new Vector3(GetGlobalX(x), 0f, GetGlobalY(y));
  }

  public void OnTriggerEnter(Collider collider) {
    // Only colliders whose GameObject carries a UserShip are reported; the bool is true on entry
    // and false on exit.
    UserShip ship = collider.GetComponent<UserShip>();
    if (ship != null) {
      ship.onSectorTransition.Invoke(this, true);
    }
  }

  public void OnTriggerExit(Collider collider) {
    UserShip ship = collider.GetComponent<UserShip>();
    if (ship != null) {
      ship.onSectorTransition.Invoke(this, false);
    }
  }

  public void OnDrawGizmos() {
    // The current sector is drawn blue and a little taller than the others; the white and black
    // spheres mark the cell's minimum and maximum corners.
    if (sectorManager != null && sectorManager.currentSector == this) {
      Gizmos.color = Color.blue;
      Gizmos.DrawWireCube(new Vector3(sector.x * SIZE + HALF_SIZE, 0f, sector.y * SIZE + HALF_SIZE), new Vector3(SIZE, 0.15f, SIZE));
    }
    else {
      Gizmos.color = Color.green;
      Gizmos.DrawWireCube(new Vector3(sector.x * SIZE + HALF_SIZE, 0f, sector.y * SIZE + HALF_SIZE), new Vector3(SIZE, 0.1f, SIZE));
    }
    Gizmos.color = Color.white;
    Gizmos.DrawSphere(new Vector3(sector.x * SIZE + 1f, 0f, sector.y * SIZE + 1f), 2f);
    Gizmos.color = Color.black;
    Gizmos.DrawSphere(new Vector3(sector.x * SIZE + 99f, 0f, sector.y * SIZE + 99f), 2f);
  }
}
