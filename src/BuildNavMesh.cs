using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Lays a grid of cells around this object at Start and finds paths over it for EnemySeeker. A cell
/// is walkable where a ray cast straight down meets the walkable layers 8 or 9, at that height.
/// </summary>
public class BuildNavMesh : MonoBehaviour
{
	public static BuildNavMesh instance;
	
	public float size = 40.0f;
	public float cellSize = 1.0f;
	float rayHeight = 100.0f;
	
	int cells;
	bool[,] walkable;
	float[,] groundHeight;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		//Only the walkable layers count as ground, as for PlayerOnTerrain
		LayerMask mask = (1 << 8) | (1 << 9);
		
		cells = Mathf.RoundToInt(size / cellSize);
		walkable = new bool[cells, cells];
		groundHeight = new float[cells, cells];
		
		for(int x = 0; x < cells; x++)
		{
			for(int z = 0; z < cells; z++)
			{
				RaycastHit hit;
				if(Physics.Raycast(CellCentre(x, z) + Vector3.up * rayHeight, Vector3.down, out hit, rayHeight * 2, mask))
				{
					walkable[x, z] = true;
					groundHeight[x, z] = hit.point.y;
				}
			}
		}
	}
	
	Vector3 CellCentre(int x, int z)
	{
		Vector3 corner = transform.position - new Vector3(size / 2, 0, size / 2);
		return new Vector3(corner.x + (x + 0.5f) * cellSize, transform.position.y, corner.z + (z + 0.5f) * cellSize);
	}
	
	// False when the point lies off the grid or on a cell that is not walkable.
	bool FindCell(Vector3 point, out int x, out int z)
	{
		x = Mathf.FloorToInt((point.x - transform.position.x + size / 2) / cellSize);
		z = Mathf.FloorToInt((point.z - transform.position.z + size / 2) / cellSize);
		return x >= 0 && z >= 0 && x < cells && z < cells && walkable[x, z];
	}
	
	/// <summary>
	/// A* over the eight neighbours of each cell. The callback gets the cell centres at ground
	/// height after the cell of start up to the cell of end, or null when no walkable path joins them.
	/// </summary>
	public void SeekPath(Vector3 start, Vector3 end, Action<IEnumerable<Vector3>> callback)
	{
		int startX, startZ, endX, endZ;
		if(!FindCell(start, out startX, out startZ) || !FindCell(end, out endX, out endZ))
		{
			callback(null);
			return;
		}
		
		float[,] cost = new float[cells, cells];
		int[,] cameFrom = new int[cells, cells];
		bool[,] closed = new bool[cells, cells];
		for(int x = 0; x < cells; x++)
		{
			for(int z = 0; z < cells; z++)
			{
				cost[x, z] = float.MaxValue;
			}
		}
		
		List<int> open = new List<int>();
		cost[startX, startZ] = 0;
		open.Add(startX * cells + startZ);
		
		while(open.Count > 0)
		{
			//Take the open cell with the lowest cost so far plus straight distance to the end
			int best = 0;
			for(int i = 1; i < open.Count; i++)
			{
				if(Estimate(open[i], cost, endX, endZ) < Estimate(open[best], cost, endX, endZ))
				{
					best = i;
				}
			}
			int current = open[best];
			open.RemoveAt(best);
			int currentX = current / cells;
			int currentZ = current % cells;
			
			if(currentX == endX && currentZ == endZ)
			{
				callback(Route(cameFrom, current, startX * cells + startZ));
				return;
			}
			closed[currentX, currentZ] = true;
			
			for(int dx = -1; dx <= 1; dx++)
			{
				for(int dz = -1; dz <= 1; dz++)
				{
					int nextX = currentX + dx;
					int nextZ = currentZ + dz;
					if((dx == 0 && dz == 0) || nextX < 0 || nextZ < 0 || nextX >= cells || nextZ >= cells || !walkable[nextX, nextZ] || closed[nextX, nextZ])
					{
						continue;
					}
					
					float nextCost = cost[currentX, currentZ] + ((dx != 0 && dz != 0) ? 1.4142f : 1.0f);
					if(nextCost < cost[nextX, nextZ])
					{
						if(cost[nextX, nextZ] == float.MaxValue)
						{
							open.Add(nextX * cells + nextZ);
						}
						cost[nextX, nextZ] = nextCost;
						cameFrom[nextX, nextZ] = current;
					}
				}
			}
		}
		
		callback(null);
	}
	
	float Estimate(int cell, float[,] cost, int endX, int endZ)
	{
		int x = cell / cells;
		int z = cell % cells;
		return cost[x, z] + Vector3.Distance(new Vector3(x, 0, z), new Vector3(endX, 0, endZ));
	}
	
	List<Vector3> Route(int[,] cameFrom, int cell, int startCell)
	{
		List<Vector3> path = new List<Vector3>();
		while(cell != startCell)
		{
			int x = cell / cells;
			int z = cell % cells;
			Vector3 centre = CellCentre(x, z);
			path.Insert(0, new Vector3(centre.x, groundHeight[x, z], centre.z));
			cell = cameFrom[x, z];
		}
		return path;
	}
}
