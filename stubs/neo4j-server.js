// Stand-in for the graph database server: the REST API under /db/data/ as the library in src/
// calls it, written from those calls. It holds its graph in memory and keeps nothing.
// Start: node stubs/neo4j-server.js [PORT]   (PORT defaults to 7474; 0 takes a free one)
'use strict';
const http = require('http');
const vm = require('vm');

const base = '/db/data/';
const nodes = new Map([[0, { data: {} }]]);
const relationships = new Map();
const indexes = { node: {}, relationship: {} };
let nextNode = 1;
let nextRelationship = 1;

class HttpError extends Error {
  constructor(status) { super('HTTP ' + status); this.status = status; }
}
function fail(status) { throw new HttpError(status); }
function has(object, key) { return Object.prototype.hasOwnProperty.call(object, key); }
function find(map, segment) {
  const id = /^\d+$/.test(segment || '') ? Number(segment) : -1;
  return map.has(id) ? id : fail(404);
}
function lastId(uri) { return String(uri).replace(/\/+$/, '').split('/').pop(); }
function words(text) { return String(text).toLowerCase().split(/[^\p{L}\p{N}]+/u).filter(Boolean); }

// GET, PUT and DELETE on ITEM/properties and ITEM/properties/KEY; item.data holds them.
function properties(item, key, method, body) {
  if (key === undefined) {
    if (method === 'PUT') { item.data = body; return [204]; }
    if (method === 'GET') return Object.keys(item.data).length ? [200, item.data] : [204];
    if (method === 'DELETE') { item.data = {}; return [204]; }
    fail(404);
  }
  if (method === 'PUT') { item.data[key] = body; return [204]; }
  if (!has(item.data, key)) fail(404);
  if (method === 'GET') return [200, item.data[key]];
  if (method === 'DELETE') { delete item.data[key]; return [204]; }
  fail(404);
}

// The node at the other end of relationship r from node `at`, if the listed types and directions
// let the walk follow it (no list: every relationship, both ways).
function follows(r, at, specs) {
  const directions = specs.length ? specs.filter(s => s.type === r.type).map(s => s.direction) : ['all'];
  if (r.start === at && directions.some(d => d !== 'in')) return r.end;
  if (r.end === at && directions.some(d => d !== 'out')) return r.start;
  return undefined;
}

function returnFilter(filter) {
  if (filter.language === 'builtin' && filter.name === 'all') return () => true;
  if (filter.language === 'builtin' && filter.name === 'all_but_start_node') return p => p.relationships.length > 0;
  if (filter.language !== 'javascript') fail(400);
  let script;
  try { script = new vm.Script(String(filter.body)); } catch (e) { fail(400); }
  return p => {
    const data = nodes.get(p.nodes[p.nodes.length - 1]).data;
    const endNode = { getProperty: key => data[key], hasProperty: key => has(data, key) };
    const position = { length: () => p.relationships.length, endNode: () => endNode };
    return Boolean(script.runInNewContext({ position }));
  };
}

// Positions in the order reached, each {nodes, relationships} from the start node; each node once.
function traverse(startId, body) {
  const specs = body.relationships || [];
  const maxDepth = body.max_depth === undefined ? 1 : body.max_depth;
  const keep = returnFilter(body.return_filter || {});
  const depthFirst = body.order === 'depth_first';
  const visited = new Set();
  const pending = [{ nodes: [startId], relationships: [] }];
  const kept = [];
  while (pending.length) {
    const p = depthFirst ? pending.pop() : pending.shift();
    const at = p.nodes[p.nodes.length - 1];
    if (visited.has(at)) continue;
    visited.add(at);
    if (keep(p)) kept.push(p);
    if (p.relationships.length >= maxDepth) continue;
    const next = [];
    for (const [id, r] of relationships) {
      const other = follows(r, at, specs);
      if (other !== undefined && !visited.has(other)) {
        next.push({ nodes: p.nodes.concat(other), relationships: p.relationships.concat(id) });
      }
    }
    pending.push(...(depthFirst ? next.reverse() : next));
  }
  return kept;
}

function route(method, s, body, uri) {
  const nodeJson = id => ({ self: uri('node/' + id), data: nodes.get(id).data });
  const relationshipJson = id => {
    const r = relationships.get(id);
    return { self: uri('relationship/' + id), start: uri('node/' + r.start), end: uri('node/' + r.end), type: r.type, data: r.data };
  };

  if (s.length === 1 && s[0] === '' && method === 'GET') return [200, { reference_node: uri('node/0') }];

  if (s[0] === 'node') {
    if (s.length === 1 && method === 'POST') {
      nodes.set(nextNode, { data: body });
      return [201, nodeJson(nextNode++)];
    }
    const id = find(nodes, s[1]);
    if (s.length === 2 && method === 'GET') return [200, nodeJson(id)];
    if (s.length === 2 && method === 'DELETE') {
      for (const r of relationships.values()) if (r.start === id || r.end === id) fail(409);
      nodes.delete(id);
      return [204];
    }
    if (s[2] === 'properties' && s.length <= 4) return properties(nodes.get(id), s[3], method, body);
    if (s[2] === 'relationships' && s.length === 3 && method === 'POST') {
      const end = find(nodes, lastId(body.to));
      relationships.set(nextRelationship, { start: id, end: end, type: String(body.type), data: body.data || {} });
      return [201, relationshipJson(nextRelationship++)];
    }
    if (s[2] === 'relationships' && (s.length === 4 || s.length === 5) && method === 'GET' && ['all', 'in', 'out'].includes(s[3])) {
      const types = s.length === 5 ? s[4].split('&') : null;
      const found = [...relationships].filter(([, r]) =>
        (s[3] !== 'in' && r.start === id || s[3] !== 'out' && r.end === id) && (!types || types.includes(r.type)));
      return [200, found.map(([rid]) => relationshipJson(rid))];
    }
    if (s[2] === 'traverse' && s.length === 4 && method === 'POST') {
      const kept = traverse(id, body);
      const last = list => list[list.length - 1];
      if (s[3] === 'node') return [200, kept.map(p => nodeJson(last(p.nodes)))];
      if (s[3] === 'relationship') return [200, kept.filter(p => p.relationships.length).map(p => relationshipJson(last(p.relationships)))];
      if (s[3] === 'path') {
        return [200, kept.map(p => ({
          start: uri('node/' + p.nodes[0]), end: uri('node/' + last(p.nodes)),
          nodes: p.nodes.map(n => uri('node/' + n)), relationships: p.relationships.map(r => uri('relationship/' + r)),
          length: p.relationships.length
        }))];
      }
    }
  }

  if (s[0] === 'relationship' && s.length >= 2) {
    const id = find(relationships, s[1]);
    if (s.length === 2 && method === 'DELETE') { relationships.delete(id); return [204]; }
    if (s[2] === 'properties' && s.length <= 4) return properties(relationships.get(id), s[3], method, body);
  }

  if (s[0] === 'index' && has(indexes, s[1])) {
    const kind = indexes[s[1]];
    if (s.length === 2 && method === 'GET') {
      const all = {};
      for (const name of Object.keys(kind)) all[name] = kind[name].config;
      return [200, all];
    }
    if (s.length === 2 && method === 'POST') {
      const name = String(body.name);
      if (!has(kind, name)) kind[name] = { config: body.config || {}, entries: [] };
      return [201, { name: name, config: kind[name].config }];
    }
    if (s[1] === 'node' && s.length === 5) {
      const index = has(kind, s[2]) ? kind[s[2]] : fail(404);
      const [key, value] = [s[3], s[4]];
      if (method === 'POST') {
        const id = find(nodes, lastId(body));
        index.entries.push({ key: key, value: value, id: id });
        return [201, nodeJson(id)];
      }
      if (method === 'GET') {
        const fulltext = index.config.type === 'fulltext';
        const matches = e => fulltext ? words(value).every(w => words(e.value).includes(w)) : e.value === value;
        return [200, index.entries.filter(e => e.key === key && nodes.has(e.id) && matches(e)).map(e => nodeJson(e.id))];
      }
    }
  }

  if (s[0] === 'ext') {
    if (s.length === 1 && method === 'GET') return [200, { GetAll: uri('ext/GetAll') }];
    if (s[1] !== 'GetAll') fail(404);
    const call = 'ext/GetAll/graphdb/';
    if (s.length === 2 && method === 'GET') {
      return [200, { graphdb: { get_all_nodes: uri(call + 'get_all_nodes'), getAllRelationships: uri(call + 'getAllRelationships') } }];
    }
    if (s.length === 4 && s[2] === 'graphdb' && method === 'POST') {
      if (s[3] === 'get_all_nodes') return [200, [...nodes.keys()].map(nodeJson)];
      if (s[3] === 'getAllRelationships') return [200, [...relationships.keys()].map(relationshipJson)];
    }
  }

  fail(404);
}

const server = http.createServer((req, res) => {
  const chunks = [];
  req.on('data', chunk => chunks.push(chunk));
  req.on('end', () => {
    let status;
    let result;
    try {
      const path = req.url.split('?')[0];
      if (!path.startsWith(base)) fail(404);
      const segments = path.slice(base.length).split('/').map(decodeURIComponent);
      const text = Buffer.concat(chunks).toString('utf8');
      let body = {};
      try { if (text.trim() !== '') body = JSON.parse(text); } catch (e) { fail(400); }
      [status, result] = route(req.method, segments, body, p => 'http://' + req.headers.host + base + p);
    } catch (e) {
      status = e instanceof HttpError ? e.status : 500;
      result = { message: e.message };
    }
    if (result === undefined) {
      res.writeHead(status);
      res.end();
    } else {
      res.writeHead(status, { 'Content-Type': 'application/json; charset=utf-8' });
      res.end(JSON.stringify(result));
    }
  });
});

server.listen(Number(process.argv[2] || 7474), '127.0.0.1', () => {
  console.log('listening on http://localhost:' + server.address().port + base);
});
