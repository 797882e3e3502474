/*
 * Builds the hexagon island and sinks it one tile at a time. Generate grows rings outward from a
 * single tile. Each pass expands every tile that existed at the start of the pass, filling its
 * empty neighbor slots and linking the new tiles both ways. The final pass turns its tiles into
 * border tiles. Hexagons holds floating tiles, which are used for spawning and for targets.
 * BorderHexagons holds the outer ring plus every drowned tile, and enemies use it to steer away.
 * Neighbor slot i faces the opposite way from slot (i + 3) % 6.
 */
using System;
using UnityEngine;

public class Field : MonoBehaviour {
    /// <summary>
    /// Hexagons is read and edited by index like a list: Count, Add, RemoveAt and Clear.
    /// </summary>
    [HideInInspector]
    public KdTree<Hexagon> Hexagons = new KdTree<Hexagon>(false);
    [HideInInspector]
    public KdTree<Hexagon> BorderHexagons = new KdTree<Hexagon>(false);
    public Hexagon Prefab;


    /// <summary>
    /// Unity destroys objects at the end of the frame, so old children may still exist while the
    /// new field is built.
    /// </summary>
    public void Generate() {
        for(int i = 0; i < transform.childCount; i++) {
            Destroy(transform.GetChild(i).gameObject);
        }
        // The first tile sits at the field's own position and seeds every later ring.
        Hexagons.Add(Instantiate(Prefab, transform));
        // There are CircleCount + 1 passes, and only the last one makes border tiles. For example,
        // CircleCount 3 gives passes 1 to 3 of floating rings and pass 4 of border tiles.
        for(int i = 1; i <= MenuManager.instance.CircleCount + 1; i++) {
            // j holds the count before the pass, so tiles added during this pass are expanded only
            // in the next one. Border tiles never enter Hexagons, so they are never expanded.
            for(int j = Hexagons.Count, k = 0; k < j; k++) {
                Generate(Hexagons[k], i == MenuManager.instance.CircleCount + 1);
            }
        }
    }

    /// <summary>
    /// Every Hexagon object in the scene is destroyed, not only the children of this field.
    /// </summary>
    internal void Clear() {
        Hexagons.Clear();
        BorderHexagons.Clear();

        foreach (Hexagon hex in FindObjectsOfType<Hexagon>()) {
            Destroy(hex.gameObject);
        }
    }

    /// <summary>
    /// Picks one floating tile, weighted by its number of empty neighbor slots (6 − NeighborCount),
    /// so tiles near the edge sink first and a tile with all six neighbors is never picked. For
    /// example, weights 0, 2 and 3 give a sum of 5. An r of 0 or 1 picks the second tile, and an r
    /// of 2 to 4 picks the third.
    /// </summary>
    public void DrownRandom() {
        int sum = 0;
        for(int i = 0; i < Hexagons.Count; i++) {
            sum += 6 - Hexagons[i].NeighborCount;
        }
        // The int overload of Random.Range excludes its upper bound, so r is 0 to sum - 1 and
        // every unit of weight can be drawn. If sum is 0 nothing sinks.
        int r = UnityEngine.Random.Range(0, sum);

        sum = 0;
        for (int i = 0; i < Hexagons.Count; i++) {
            sum += 6 - Hexagons[i].NeighborCount;
            if(sum > r) {
                Hexagon drowned = Hexagons[i];
                drowned.Drown();
                // The tile leaves Hexagons and joins BorderHexagons at once, even though Hexagon
                // only unlinks it after its 5-second sink.
                Hexagons.RemoveAt(i);
                BorderHexagons.Add(drowned);
                break;
            }
        }
    }

    /// <summary>
    /// For each empty slot i, a tile is placed about 1.72 units away in that direction. Its slot (i
    /// + 3) % 6 is set to the parent. The two slots beside that one take the parent's neighbors on
    /// either side of i, and those neighbors get links back to the new tile.
    /// </summary>
    private void Generate(Hexagon parentHex, bool border) {
        for(int i = 0; i < parentHex.Neighbors.Length; i++) {
            if(parentHex.Neighbors[i] == null) {
                Hexagon newHex = Instantiate(Prefab, transform);
                parentHex.Neighbors[i] = newHex;
                newHex.transform.position = parentHex.transform.position;
                switch (i) {
                    case 0:
                        // In slot 0 (east), the neighbor in slot 1 of the parent lies at (−0.86,
                        // −1.5) from the new tile, which is its slot 2. From there the new tile is
                        // that neighbor's slot 5.
                        newHex.transform.position += new Vector3(1.72f, 0, 0);
                        newHex.Neighbors[3] = parentHex;
                        newHex.Neighbors[2] = parentHex.Neighbors[1];
                        newHex.Neighbors[4] = parentHex.Neighbors[5];
                        if (parentHex.Neighbors[1] != null) {
                            parentHex.Neighbors[1].Neighbors[5] = newHex;
                        }
                        if (parentHex.Neighbors[5] != null) {
                            parentHex.Neighbors[5].Neighbors[1] = newHex;
                        }
                        break;
                    case 1:
                        newHex.transform.position += new Vector3(0.86f, 0, -1.5f);
                        newHex.Neighbors[4] = parentHex;
                        newHex.Neighbors[5] = parentHex.Neighbors[0];
                        newHex.Neighbors[3] = parentHex.Neighbors[2];
                        if (parentHex.Neighbors[0] != null) {
                            parentHex.Neighbors[0].Neighbors[2] = newHex;
                        }
                        if (parentHex.Neighbors[2] != null) {
                            parentHex.Neighbors[2].Neighbors[0] = newHex;
                        }
                        break;
                    case 2:
                        newHex.transform.position += new Vector3(-0.86f, 0, -1.5f);
                        newHex.Neighbors[5] = parentHex;
                        newHex.Neighbors[0] = parentHex.Neighbors[1];
                        newHex.Neighbors[4] = parentHex.Neighbors[3];
                        if (parentHex.Neighbors[1] != null) {
                            parentHex.Neighbors[1].Neighbors[3] = newHex;
                        }
                        if (parentHex.Neighbors[3] != null) {
                            parentHex.Neighbors[3].Neighbors[1] = newHex;
                        }
                        break;
                    case 3:
                        newHex.transform.position += new Vector3(-1.72f, 0, 0);
                        newHex.Neighbors[0] = parentHex;
                        newHex.Neighbors[1] = parentHex.Neighbors[2];
                        newHex.Neighbors[5] = parentHex.Neighbors[4];
                        if (parentHex.Neighbors[2] != null) {
                            parentHex.Neighbors[2].Neighbors[4] = newHex;
                        }
                        if (parentHex.Neighbors[4] != null) {
                            parentHex.Neighbors[4].Neighbors[2] = newHex;
                        }
                        break;
                    case 4:
                        newHex.transform.position += new Vector3(-0.86f, 0, 1.5f);
                        newHex.Neighbors[1] = parentHex;
                        newHex.Neighbors[2] = parentHex.Neighbors[3];
                        newHex.Neighbors[0] = parentHex.Neighbors[5];
                        if (parentHex.Neighbors[3] != null) {
                            parentHex.Neighbors[3].Neighbors[5] = newHex;
                        }
                        if (parentHex.Neighbors[5] != null) {
                            parentHex.Neighbors[5].Neighbors[3] = newHex;
                        }
                        break;
                    case 5:
                        newHex.transform.position += new Vector3(0.86f, 0, 1.5f);
                        newHex.Neighbors[2] = parentHex;
                        newHex.Neighbors[1] = parentHex.Neighbors[0];
                        newHex.Neighbors[3] = parentHex.Neighbors[4];
                        if (parentHex.Neighbors[0] != null) {
                            parentHex.Neighbors[0].Neighbors[4] = newHex;
                        }
                        if (parentHex.Neighbors[4] != null) {
                            parentHex.Neighbors[4].Neighbors[0] = newHex;
                        }
                        break;
                }
                // SetBorder also unlinks the tile, which empties the parent's slot again. The
                // outer floating ring therefore keeps fewer than six neighbors and gets weight in
                // DrownRandom.
                if (border) {
                    newHex.SetBorder();
                    BorderHexagons.Add(newHex);
                }
                else {
                    Hexagons.Add(newHex);
                }
            }
        }
    }

    /// <summary>
    /// Draws at most 11 random tiles and returns the first one with six neighbors. If none of the
    /// draws has six neighbors, it returns the last tile drawn.
    /// </summary>
    public Hexagon RandomHexagon(bool fullNeighborhood) {
        int attempts = 10;
        Hexagon result = Hexagons[UnityEngine.Random.Range(0, Hexagons.Count)];
        while (result.NeighborCount < 6 && attempts-- > 0) {
            result = Hexagons[UnityEngine.Random.Range(0, Hexagons.Count)];
        }
        return result;
    }
}
