/*
 * Builds and edits the game grid in arMap. Each row has widthMap cells, and the grid builders
 * store each cell as a three-slot array: color index, type index, and a third value that starts at
 * zero. A grid is filled either randomly, from a tutorial phase, or from a text layout. Each
 * builder then starts createMap as a coroutine and returns gameContainer. changeGridType later
 * rewrites cells and swaps the textures of tiles it finds by tag. The remaining methods spawn
 * physics-driven bananas at a viewport position, reset a counter table keyed by item and color,
 * and expose spacing and flags.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
public partial class mapGenerator : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Spawns nb banana prefabs at one position, each with its own random shrink and motion. When
    /// world is false, pos is a grid cell (column, row) converted to viewport coordinates. When it
    /// is true, pos is already a viewport point. Both cases go through Camera.main, so a main
    /// camera must exist.
    /// </summary>
    public virtual void bananaWin(int nb, UnityEngine.Vector2 pos, bool world)
    {
        for (int j = 0; j < nb; j++)
        {
            float viewX = default(float);
            float viewY = default(float);
            UnityEngine.Vector3 worldPos = default(UnityEngine.Vector3);
            if (!world)
            {
                // The last term centers the grid horizontally by adding half of the viewport width
                // left over after widthMap columns. Example: spacingElementX 0.1, widthMap 8 and
                // pos.x 2 give 0.1 + 0.2 + 0.1 = 0.4.
                viewX = spacingElementX + (spacingElementX * pos.x) + (1 - (widthMap * spacingElementX)) / 2;
                // Rows have no centering term; a fixed 0.16 of the viewport height is added
                // instead.
                viewY = spacingElementY + (spacingElementY * pos.y) + 0.16f;
                worldPos = UnityEngine.Camera.main.ViewportToWorldPoint(new UnityEngine.Vector3(viewX, viewY, (float)0));
            }
            else
            {
                viewX = pos.x;
                viewY = pos.y;
                worldPos = UnityEngine.Camera.main.ViewportToWorldPoint(new UnityEngine.Vector3(viewX, viewY, (float)0));
            }
            // Depth is forced to zero so every banana sits in the z = 0 plane, whatever depth the
            // camera conversion produced.
            worldPos.z = 0;
            // The GetComponent calls below assume the loaded prefab carries a Rigidbody.
            UnityEngine.GameObject banana = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("prefabs/banana3D", typeof(UnityEngine.GameObject)), worldPos, UnityEngine.Quaternion.identity));
            // The integer overload of Random.Range excludes its upper bound, so divisor is 1, 2 or
            // 3. The banana ends up at full, half or a third of its prefab width and height, while
            // its depth scale is left unchanged.
            float divisor = UnityEngine.Random.Range(1, 4);
            float velX;
            float velY;
            float velZ;
            float scaleX = banana.transform.localScale.x / divisor;
            UnityEngine.Vector3 scale = banana.transform.localScale;
            float scaleY;
            UnityEngine.Vector3 scale2;
            scale.x = scaleX;
            // localScale hands back a copy, so it is edited and written back. X is stored before Y
            // is read, so the second copy keeps the new X.
            banana.transform.localScale = scale;
            scaleY = banana.transform.localScale.y / divisor;
            scale2 = banana.transform.localScale;
            scale2.y = scaleY;
            banana.transform.localScale = scale2;
            // These integer ranges also exclude the top: X runs from -100 to 99, Y from -50 to 49
            // and Z from -150 to 149.
            velX = UnityEngine.Random.Range(-100, 100);
            velY = UnityEngine.Random.Range(-50, 50);
            velZ = UnityEngine.Random.Range(-150, 150);
            banana.GetComponent<UnityEngine.Rigidbody>().velocity = new UnityEngine.Vector3(velX, velY, velZ);
            // The same random vector is reused as the spin, so each banana rotates about its own
            // direction of travel.
            banana.GetComponent<UnityEngine.Rigidbody>().angularVelocity = new UnityEngine.Vector3(velX, velY, velZ);
        }
    }
    /// <summary>
    /// Adds one zero entry to itemInChain for every pair of item name and color name, keyed
    /// "item_color". That gives colorName length times itemName length entries. It expects none of
    /// these keys to be present yet, which is why clearHashtable empties the table before calling
    /// it.
    /// </summary>
    public virtual void initHashtable()
    {
        for (int j = 0; j < UnityScript.Lang.Extensions.get_length((System.Array)(colorName)); j++)
        {
            for (int k = 0; k < UnityScript.Lang.Extensions.get_length((System.Array)(itemName)); k++)
            {
                string key = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(itemName[k], "_"), colorName[j]);
                itemInChain.Add(key, 0);
            }
        }
    }
    
    /// <summary>
    /// Resets every counter to zero by emptying the table and rebuilding it. The rebuild also
    /// reflects any change to colorName or itemName.
    /// </summary>
    public virtual void clearHashtable()
    {
        itemInChain.Clear();
        initHashtable();
    }
    
    /// <summary>
    /// Returns a new two-element array on each call, horizontal spacing first and vertical second.
    /// Writing into it does not change the fields.
    /// </summary>
    public virtual float[] getSpacingElement()
    {
        return new float[]{spacingElementX, spacingElementY};
    }
    
    public virtual UnityEngine.GameObject getElement()
    {
        return element;
    }
    
    public virtual void setMove(bool b)
    {
        move = b;
    }
    
    public virtual void setPirateHere(bool b)
    {
        // The help flag is always cleared.
        pirateHere = b;
        helpHere = false;
    }
    
    /// <summary>
    /// Reads the cell at column x of row y as text "color_item", parses both numbers and replaces
    /// them with the matching names from colorName and itemName. Example: "2_5" returns
    /// [colorName[2], itemName[5]]. Any parts after a second underscore are returned unchanged.
    /// </summary>
    public virtual UnityScript.Lang.Array getItem(int x, int y)
    {
        object rowObj = arMap[y];
        if (!(rowObj is UnityScript.Lang.Array)) rowObj = Boo.Lang.Runtime.RuntimeServices.Coerce(rowObj, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array row = ((UnityScript.Lang.Array)(rowObj));
        object cellObj = row[x];
        if (!(cellObj is string)) cellObj = Boo.Lang.Runtime.RuntimeServices.Coerce(cellObj, typeof(string));
        string cell = ((string)(cellObj));
        // "_"[0] is the single underscore character used as the separator.
        UnityScript.Lang.Array parts = ((UnityScript.Lang.Array)(((System.Array)(cell.Split(new char[]{"_"[0]})))));
        object colorObj = parts[0];
        if (!(colorObj is string)) colorObj = Boo.Lang.Runtime.RuntimeServices.Coerce(colorObj, typeof(string));
        string colorText = ((string)(colorObj));
        object itemObj = parts[1];
        if (!(itemObj is string)) itemObj = Boo.Lang.Runtime.RuntimeServices.Coerce(itemObj, typeof(string));
        string itemText = ((string)(itemObj));
        int colorIndex = UnityScript.Lang.UnityBuiltins.parseInt(colorText);
        int itemIndex = UnityScript.Lang.UnityBuiltins.parseInt(itemText);
        parts[0] = colorName[colorIndex];
        parts[1] = itemName[itemIndex];
        return parts;
    }
    
    /// <summary>
    /// Does the same read and split as getItem but returns the raw numeric strings, without mapping
    /// them to names.
    /// </summary>
    public virtual UnityScript.Lang.Array setItem(int x, int y)
    {
        object rowObj = arMap[y];
        if (!(rowObj is UnityScript.Lang.Array)) rowObj = Boo.Lang.Runtime.RuntimeServices.Coerce(rowObj, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array row = ((UnityScript.Lang.Array)(rowObj));
        object cellObj = row[x];
        if (!(cellObj is string)) cellObj = Boo.Lang.Runtime.RuntimeServices.Coerce(cellObj, typeof(string));
        string cell = ((string)(cellObj));
        return (UnityScript.Lang.Array)(((System.Array)(cell.Split(new char[]{"_"[0]})))
            );
    }
    
    /// <summary>
    /// Clears arDestroy and main's data, then rewrites every non-empty cell whose color is below 10
    /// and refreshes its tile texture. A color or type of zero or more is written into each such
    /// cell, while a negative value keeps that part of the cell. When both arguments are negative,
    /// the grid is instead resynced from each tile's elementScript ID. Example: changeGridType(-1,
    /// 3) recolors every such cell to 3 and keeps its type.
    /// </summary>
    public virtual void changeGridType(int type, int color)
    {
        ((System.Collections.CollectionBase)arDestroy).Clear();
        main.clearData();
        for (int j = 0; j < heightMap; j++)
        {
            for (int k = 0; k < widthMap; k++)
            {
                int newColor = default(int);
                int newType = default(int);
                newColor = color;
                newType = type;
                // Cells equal to 0 count as empty and are skipped entirely.
                if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(((UnityScript.Lang.Array)arMap[j])[k], 0))
                {
                    // current is read before any write, so the below-10 test uses the cell's old
                    // color. Cells whose color is 10 or more are changed by neither branch.
                    int current = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[0]);
                    if (current < 10) if (color >= 0 || type >= 0)
                        {
                            // After these two steps, newColor and newType hold the values now
                            // stored in the cell, whichever argument was negative.
                            if (color >= 0) ((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[0] = newColor;
                            else newColor = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[0]);
                            if (type >= 0) ((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[1] = newType;
                            else newType = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[1]);
                            // Tiles are found by the tag "column_row", such as "3_1" for k 3 and j
                            // 1, so each cell's tile must carry that tag.
                            UnityEngine.GameObject tile = UnityEngine.GameObject.FindWithTag(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition((object)k, "_"), (object)j));
                            // The cell's third slot is passed through to itemConversion unchanged.
                            UnityScript.Lang.Array arr = itemConversion((UnityScript.Lang.Array)(((System.Array)(new object[]{newColor, newType, ((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[2]}))));
                            // The texture key is the converted array's second element, an
                            // underscore, then its first element; obElement maps that key to the
                            // tile texture.
                            object keyObj = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", arr[1], "_"), arr[0]);
                            if (!(keyObj is string)) keyObj = Boo.Lang.Runtime.RuntimeServices.Coerce(keyObj, typeof(string));
                            string str;
                            str = ((string)(keyObj));
                            object texObj = obElement[str];
                            if (!(texObj is UnityEngine.Texture2D)) texObj = Boo.Lang.Runtime.RuntimeServices.Coerce(texObj, typeof(UnityEngine.Texture2D));
                            UnityEngine.Texture2D tex;
                            tex = ((UnityEngine.Texture2D)(texObj));
                            tile.GetComponent<UnityEngine.GUITexture>().texture = (UnityEngine.Texture)tex;
                        }
                    // This branch is reached only when both arguments are negative, so it never
                    // overlaps the branch above.
                    if (type < 0 && color < 0 && current < 10)
                    {
                        UnityEngine.GameObject tile = UnityEngine.GameObject.FindWithTag(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition((object)k, "_"), (object)j));
                        elementScript elem = ((elementScript)(tile.GetComponent(typeof(elementScript))));
                        UnityScript.Lang.Array id = elem.getID();
                        int mapColor = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[0]);
                        int mapType = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[1]);
                        // The tile's ID wins: a cell is rewritten only when its color or type
                        // differs from the ID. Tiles that already agree keep their texture
                        // untouched.
                        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mapColor, id[0]) || !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mapType, id[1]))
                        {
                            ((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[0] = id[0];
                            ((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[1] = id[1];
                            UnityScript.Lang.Array converted = itemConversion((UnityScript.Lang.Array)(((System.Array)(new object[]{id[0], id[1], ((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[2]}))));
                            object keyObj2 = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", converted[1], "_"), converted[0]);
                            if (!(keyObj2 is string)) keyObj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(keyObj2, typeof(string));
                            string str2;
                            str2 = ((string)(keyObj2));
                            object texObj2 = obElement[str2];
                            if (!(texObj2 is UnityEngine.Texture2D)) texObj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(texObj2, typeof(UnityEngine.Texture2D));
                            UnityEngine.Texture2D tex2;
                            tex2 = ((UnityEngine.Texture2D)(texObj2));
                            tile.GetComponent<UnityEngine.GUITexture>().texture = (UnityEngine.Texture)tex2;
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Replaces the grid with a layout given as text. Rows are separated by '!', cells by ',', and
    /// each cell is "color_type"; for example "0_3,1_2!2_0,4_1" gives two rows of two cells. Only
    /// the first heightMap rows and the first widthMap cells of each row are read, so extra ones
    /// are ignored. arMap and the level are cleared before parsing.
    /// </summary>
    public virtual UnityEngine.GameObject customStartMap(string str)
    {
        ((System.Collections.CollectionBase)arMap).Clear();
        clearLevel();
        UnityScript.Lang.Array rows = ((UnityScript.Lang.Array)(((System.Array)(str.Split(new char[]{"!"[0]})))));
        for (int j = 0; j < heightMap; j++)
        {
            arMap[j] = new UnityScript.Lang.Array(widthMap);
            object rowObj = rows[j];
            if (!(rowObj is string)) rowObj = Boo.Lang.Runtime.RuntimeServices.Coerce(rowObj, typeof(string));
            string rowText = ((string)(rowObj));
            UnityScript.Lang.Array cells = ((UnityScript.Lang.Array)(((System.Array)(rowText.Split(new char[]{","[0]})))));
            for (int k = 0; k < widthMap; k++)
            {
                object cellObj = cells[k];
                if (!(cellObj is string)) cellObj = Boo.Lang.Runtime.RuntimeServices.Coerce(cellObj, typeof(string));
                string cellText = ((string)(cellObj));
                UnityScript.Lang.Array parts = ((UnityScript.Lang.Array)(((System.Array)(cellText.Split(new char[]{"_"[0]})))));
                ((UnityScript.Lang.Array)arMap[j])[k] = new UnityScript.Lang.Array(3);
                object colorObj = parts[0];
                if (!(colorObj is string)) colorObj = Boo.Lang.Runtime.RuntimeServices.Coerce(colorObj, typeof(string));
                string colorText = ((string)(colorObj));
                object typeObj = parts[1];
                if (!(typeObj is string)) typeObj = Boo.Lang.Runtime.RuntimeServices.Coerce(typeObj, typeof(string));
                string typeText = ((string)(typeObj));
                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[0] = UnityScript.Lang.UnityBuiltins.parseInt(colorText);
                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[1] = UnityScript.Lang.UnityBuiltins.parseInt(typeText);
                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[2] = 0;
            }
        }
        // StartCoroutine runs createMap only up to its first yield before returning. gameContainer
        // therefore comes back before any later part of the coroutine has run.
        StartCoroutine(createMap());
        return gameContainer;
    }
    
    /// <summary>
    /// Fills each cell with a random color from 0 to colorID - 1 and a random type from 0 to typeID
    /// - 1, because the integer Random.Range excludes its upper bound. Unlike the text loaders, it
    /// neither empties arMap nor calls clearLevel first.
    /// </summary>
    public virtual UnityEngine.GameObject generateArMap()
    {
        for (int j = 0; j < heightMap; j++)
        {
            arMap[j] = new UnityScript.Lang.Array(widthMap);
            for (int k = 0; k < widthMap; k++)
            {
                int color = default(int);
                int type = default(int);
                color = UnityEngine.Random.Range(0, colorID);
                type = UnityEngine.Random.Range(0, typeID);
                ((UnityScript.Lang.Array)arMap[j])[k] = new UnityScript.Lang.Array(3);
                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[0] = color;
                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[1] = type;
                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[2] = 0;
            }
        }
        StartCoroutine(createMap());
        return gameContainer;
    }
    
    public virtual UnityEngine.GameObject createTutoMap()
    {
        // Looks up the current tutorial phase in hashTutorial under "phase" plus the number, for
        // example "phase2". currentTutoHash is set to that phase even when no map ends up being
        // built.
        object phaseObj = hashTutorial[Boo.Lang.Runtime.RuntimeServices.op_Addition("phase", (object)(tutoPhase))];
        if (!(phaseObj is System.Collections.Hashtable)) phaseObj = Boo.Lang.Runtime.RuntimeServices.Coerce(phaseObj, typeof(System.Collections.Hashtable));
        currentTutoHash = ((System.Collections.Hashtable)(phaseObj));
        object mapObj = currentTutoHash["map"];
        if (!(mapObj is string)) mapObj = Boo.Lang.Runtime.RuntimeServices.Coerce(mapObj, typeof(string));
        string mapText = ((string)(mapObj));
        // A map text shorter than three characters means the phase has no layout. null is
        // returned, and the current grid and level are left as they are.
        if (UnityScript.Lang.Extensions.get_length(mapText) < 3)
        {
            return null;
        }
        else
        {
            ((System.Collections.CollectionBase)arMap).Clear();
            clearLevel();
            // From here on the parsing matches customStartMap: rows split on '!', cells on ',' and
            // parts on '_', with the third slot set to zero.
            UnityScript.Lang.Array rows = ((UnityScript.Lang.Array)(((System.Array)(mapText.Split(new char[]{"!"[0]})))));
            for (int j = 0; j < heightMap; j++)
            {
                arMap[j] = new UnityScript.Lang.Array(widthMap);
                object rowObj = rows[j];
                if (!(rowObj is string)) rowObj = Boo.Lang.Runtime.RuntimeServices.Coerce(rowObj, typeof(string));
                string rowText = ((string)(rowObj));
                UnityScript.Lang.Array cells = ((UnityScript.Lang.Array)(((System.Array)(rowText.Split(new char[]{","[0]})))));
                for (int k = 0; k < widthMap; k++)
                {
                    object cellObj = cells[k];
                    if (!(cellObj is string)) cellObj = Boo.Lang.Runtime.RuntimeServices.Coerce(cellObj, typeof(string));
                    string cellText = ((string)(cellObj));
                    UnityScript.Lang.Array parts = ((UnityScript.Lang.Array)(((System.Array)(cellText.Split(new char[]{"_"[0]})))));
                    ((UnityScript.Lang.Array)arMap[j])[k] = new UnityScript.Lang.Array(3);
                    object colorObj = parts[0];
                    if (!(colorObj is string)) colorObj = Boo.Lang.Runtime.RuntimeServices.Coerce(colorObj, typeof(string));
                    string colorText = ((string)(colorObj));
                    object typeObj = parts[1];
                    if (!(typeObj is string)) typeObj = Boo.Lang.Runtime.RuntimeServices.Coerce(typeObj, typeof(string));
                    string typeText = ((string)(typeObj));
                    ((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[0] = UnityScript.Lang.UnityBuiltins.parseInt(colorText);
                    ((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[1] = UnityScript.Lang.UnityBuiltins.parseInt(typeText);
                    ((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[j])[k])[2] = 0;
                }
            }
            StartCoroutine(createMap());
            return gameContainer;
        }
    }
}
