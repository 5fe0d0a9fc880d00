// Stand-in ClickHouse server for the tests and the example: it speaks the part of ClickHouse's
// HTTP interface that ClickHouse.Client uses and hands every query to one chDB session
// (ClickHouse's own engine, embedded). Usage: node server.js [schema.sql ...]
// CLICKHOUSE_PORT sets the port (8123), CLICKHOUSE_DATA the data folder (a fresh temp folder).
const http = require('http');
const fs = require('fs');
const path = require('path');
const zlib = require('zlib');
const { Session } = require('chdb');

const port = Number(process.env.CLICKHOUSE_PORT || 8123);
const session = new Session(process.env.CLICKHOUSE_DATA || undefined);

// One query at a time on the session.
let queue = Promise.resolve();
function serial(work) {
  const next = queue.then(work);
  queue = next.catch(() => {});
  return next;
}

async function execute(url, body) {
  const params = {};
  for (const [key, value] of url.searchParams)
    if (key.startsWith('param_')) params[key.slice(6)] = value;
  const format = url.searchParams.get('default_format') || 'TabSeparated';
  let sql = url.searchParams.get('query') || '';
  const newline = body.indexOf(10);
  const head = body.subarray(0, newline < 0 ? body.length : newline).toString('utf8').replace(/^\uFEFF/, '');
  const insert = /^\s*(INSERT\s+INTO\s+.*?)\s+FORMAT\s+(\w+)\s*$/is.exec(head);
  if (insert && newline >= 0) {
    // Bulk copy: the first line is the INSERT, the rest the rows in the named format.
    const file = path.join(session.path, `rows-${process.hrtime.bigint()}.bin`);
    fs.writeFileSync(file, body.subarray(newline + 1));
    try {
      sql = `${insert[1]} FROM INFILE '${file}' FORMAT ${insert[2]}`;
      return await session.queryAsync(sql, { format });
    } finally {
      fs.rmSync(file, { force: true });
    }
  }
  sql += body.toString('utf8').replace(/^\uFEFF/, '');
  return Object.keys(params).length
    ? session.queryBindAsync(sql, params, { format })
    : session.queryAsync(sql, { format });
}

const server = http.createServer((req, res) => {
  const chunks = [];
  req.on('data', (chunk) => chunks.push(chunk));
  req.on('end', async () => {
    try {
      let body = Buffer.concat(chunks);
      if (req.headers['content-encoding'] === 'gzip') body = zlib.gunzipSync(body);
      const result = await serial(() => execute(new URL(req.url, 'http://localhost'), body));
      res.writeHead(200, { 'Content-Type': 'application/octet-stream' });
      res.end(Buffer.from(result.bytes()));
    } catch (error) {
      res.writeHead(500, { 'Content-Type': 'text/plain; charset=UTF-8' });
      res.end(String(error.message || error));
    }
  });
});

(async () => {
  for (const file of process.argv.slice(2))
    await session.queryAsync(fs.readFileSync(file, 'utf8'));
  server.listen(port, '127.0.0.1', () => console.log(`ClickHouse stand-in on 127.0.0.1:${port}`));
})().catch((error) => {
  console.error(error.message || error);
  process.exit(1);
});
