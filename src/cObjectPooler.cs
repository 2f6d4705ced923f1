using UnityEngine;
using System.Collections.Generic;

public class cObjectPooler : MonoBehaviour 
{
    // public
    public Object m_SourceObject;
	public List<GameObject> m_PooledObjects = new List<GameObject>();
    public bool m_bWillGrow = true;

    // private
    private GameObject temp_object;

    // Create our pool of objects
    public void Initialise(int objectsAmount)
    {
        // Pre-creates inactive objects so that GetPooledbject can usually reuse one instead of
        // instantiating.
        for(int i = 0; i < objectsAmount; i++)
        {
            CreateObject();
        }
    }

    // Useful little function for grabbing an object from the pool if there is one
    public GameObject GetPooledbject()
    {
        // Find any objects that are inactive
        for (int i = 0; i < m_PooledObjects.Count; i++)
        {
            // Check our parent is the instance of this gameobject and if its active
            if (!m_PooledObjects[i].activeInHierarchy && m_PooledObjects[i].transform.parent.GetInstanceID() == this.transform.GetInstanceID())
            {
                // Returned already active; callers deactivate it to hand it back.
                m_PooledObjects[i].SetActive(true);
                return m_PooledObjects[i];
            }
        }

        // If we havent found one, should we grow?
        if(m_bWillGrow)
        {
            // Create a new one
            GameObject newObject = CreateObject();
            newObject.SetActive(true);
            return newObject;
        }

        // With growth disabled and every object in use, callers receive null.
        return null;
    }

    // Create a new object from the pool
    private GameObject CreateObject()
    {
        temp_object = Instantiate(m_SourceObject) as GameObject;
        temp_object.transform.parent = transform;
        // New objects start inactive, so ones made by Initialise count as free.
        temp_object.SetActive(false);
        m_PooledObjects.Add(temp_object);

        return temp_object;
    }
}
