/*
 * A debug tool placed on a parent object: setting getSize makes the next Update clear the flag and
 * run GetSize once. For each direct child, GetSize picks the tallest SkinnedMeshRenderer beneath
 * it, logs its height and bounds, and adds two primitive cubes as markers. One is a translucent
 * box the size of that mesh's bounds, parented to the child. The other is a thin slab with no
 * parent, placed at the height of the bounds' top.
 */
using UnityEngine;

public class HeadrMeasurer : MonoBehaviour
{
  public bool getSize;

  // Use this for initialization
  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {
    if (getSize)
    {
      // The flag is cleared before measuring, so the markers are built once each time it is set.
      getSize = false;
      GetSize();
    }
  }

  void GetSize()
  {
    var shader = Shader.Find("Transparent/Diffuse");
    for (int index = 0; index < this.transform.childCount; index++)
    {
      var child = this.transform.GetChild(index);

      SkinnedMeshRenderer headMesh = null;
      var skinnedMeshes = child.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
      foreach (var mesh in skinnedMeshes)
      {
        if (headMesh == null)
        {
          headMesh = mesh;
        }
        else
        {
          if (headMesh.bounds.size.y < mesh.bounds.size.y)
            headMesh = mesh;
        }
      }

      var bound = headMesh.bounds;
      // This is the world-space top corner of the bounds, and only its y is used, for the slab.
      var topPos = (bound.center + bound.extents);
      var headHeight = headMesh.bounds.size.y;

      Debug.Log("Child " + index + ": " + child.gameObject.name + " | Head: " + headHeight + " |  Bounds: " + bound);
      GameObject nHeadMesh = GameObject.CreatePrimitive(PrimitiveType.Cube);
      nHeadMesh.transform.localScale = headMesh.bounds.size;
      nHeadMesh.transform.parent = child;
      // Sets the box's local position to the offset of the world-space bounds centre from the
      // child's world position.
      nHeadMesh.transform.localPosition = bound.center - child.transform.position;
      nHeadMesh.GetComponent<Renderer>().material.shader = shader;
      nHeadMesh.GetComponent<Renderer>().material.color = new Color(0.2f, 0.2f, 0.8f, 0.3f);
      var top = GameObject.CreatePrimitive(PrimitiveType.Cube);
      top.transform.localScale = new Vector3(1, 0.01f, 1);
      // The slab has no parent, so this local position is a world position: the child's local
      // position raised by the top height.
      top.transform.localPosition = child.transform.localPosition + new Vector3(0, topPos.y, 0);
      top.GetComponent<Renderer>().material.color = new Color(1, 0, 0, 0.3f);
    }
  }
}
