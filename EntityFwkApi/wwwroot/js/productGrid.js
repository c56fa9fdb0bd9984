// The product list pages' grid: draws a page of the rows that a GridData* action answers
// (jqGrid's parameters sidx, sord, page and rows in, ModelForJsonGrid out) in a table with the
// product's columns. Clicking a header sorts by its column; previous and next move between pages.
// options: url, params (more query values), rows, variant (readOnly, crud, totals, scroll,
// inline, multipleDelete, grouped, totalsGrouped) and groupBy (for the grouped variants).
(function () {
    'use strict';

    var columns = ['ProductID', 'ProductName', 'SupplierID', 'CategoryID', 'QuantityPerUnit', 'UnitPrice', 'UnitsInStock', 'UnitsOnOrder', 'ReorderLevel', 'Discontinued'];
    var numericColumns = ['UnitPrice', 'UnitsInStock', 'UnitsOnOrder', 'ReorderLevel'];

    function key(column) {
        return column.charAt(0).toLowerCase() + column.slice(1);
    }

    function element(tag, text, attributes) {
        var node = document.createElement(tag);
        if (text !== undefined && text !== null) node.textContent = text;
        Object.keys(attributes || {}).forEach(function (name) { node.setAttribute(name, attributes[name]); });
        return node;
    }

    function compare(a, b) {
        if (a === b) return 0;
        if (a === null || a === undefined) return -1;
        if (b === null || b === undefined) return 1;
        return a < b ? -1 : 1;
    }

    // The form values with the antiforgery token that _ProductGrid writes on the page.
    function withToken(values) {
        var token = document.querySelector('input[name="__RequestVerificationToken"]');
        return Object.assign({ __RequestVerificationToken: token.value }, values);
    }

    // Posts form values and goes where the answer points: the url of a JSON answer, else the page
    // that the redirect ended on.
    function postAndFollow(url, values) {
        return fetch(url, { method: 'POST', body: new URLSearchParams(withToken(values)) }).then(function (response) {
            var isJson = (response.headers.get('Content-Type') || '').indexOf('application/json') >= 0;
            return isJson ? response.json().then(function (answer) { window.location = answer.url; }) : (window.location = response.url);
        });
    }

    function submitForm(url, values) {
        var form = element('form', null, { method: 'post', action: url });
        values = withToken(values);
        Object.keys(values).forEach(function (name) {
            form.appendChild(element('input', null, { type: 'hidden', name: name, value: values[name] }));
        });
        document.body.appendChild(form);
        form.submit();
    }

    window.productGrid = function (target, options) {
        var container = typeof target === 'string' ? document.getElementById(target) : target;
        var variant = options.variant || 'readOnly';
        var isEditable = variant === 'crud' || variant === 'inline';
        var isCheckable = variant === 'crud' || variant === 'multipleDelete';
        var isGrouped = variant === 'grouped' || variant === 'totalsGrouped';
        var state = { sidx: options.groupBy || 'ProductID', sord: 'asc', page: 1, rows: options.rows || 10, extra: {}, isLast: false, isLoading: false };
        var table = element('table', null, { 'class': 'grid' });
        var head = element('thead');
        var body = element('tbody');
        var status = element('p', null, { 'class': 'grid-status' });
        var pager = element('p', null, { 'class': 'grid-pager' });
        var previous = element('button', 'Previous', { type: 'button' });
        var next = element('button', 'Next', { type: 'button' });
        var pageLabel = element('span');
        var groupSort = null;

        var headRow = element('tr');
        if (isCheckable) headRow.appendChild(element('th'));
        columns.forEach(function (column) {
            var th = element('th', column, { 'data-column': column });
            th.style.cursor = 'pointer';
            th.addEventListener('click', function () { sortBy(column); });
            headRow.appendChild(th);
        });
        if (isEditable) headRow.appendChild(element('th'));
        head.appendChild(headRow);
        table.appendChild(head);
        table.appendChild(body);
        container.appendChild(table);
        container.appendChild(status);

        if (variant !== 'scroll') {
            pager.appendChild(previous);
            pager.appendChild(pageLabel);
            pager.appendChild(next);
            container.appendChild(pager);
            previous.addEventListener('click', function () { if (state.page > 1) load(state.page - 1); });
            next.addEventListener('click', function () { if (!state.isLast) load(state.page + 1); });
        } else {
            window.addEventListener('scroll', loadMoreWhenAtEnd);
        }

        function sortBy(column) {
            if (isGrouped) {
                // The server sorts by the group; a header sorts the rows within each group.
                groupSort = { column: column, direction: groupSort && groupSort.column === column ? -groupSort.direction : 1 };
                draw(state.models);
                return;
            }
            state.sord = state.sidx === column && state.sord === 'asc' ? 'desc' : 'asc';
            state.sidx = column;
            load(1);
        }

        function load(page) {
            var query = new URLSearchParams(Object.assign({ sidx: state.sidx, sord: state.sord, page: page, rows: state.rows }, options.params || {}, state.extra));
            state.isLoading = true;
            return fetch(options.url + '?' + query.toString())
                .then(function (response) { return response.json(); })
                .then(function (grid) {
                    var isAppend = variant === 'scroll' && page > 1;
                    state.page = page;
                    state.isLast = grid.models.length < state.rows;
                    state.models = isAppend ? state.models.concat(grid.models) : grid.models;
                    draw(state.models);
                    state.isLoading = false;
                    if (variant === 'scroll') loadMoreWhenAtEnd();
                });
        }

        function loadMoreWhenAtEnd() {
            var isAtEnd = window.innerHeight + window.scrollY >= document.body.offsetHeight - 20;
            if (isAtEnd && !state.isLast && !state.isLoading) load(state.page + 1);
        }

        function draw(models) {
            body.textContent = '';
            var rows = models.slice();
            if (isGrouped && groupSort) {
                var groupKey = key(options.groupBy);
                rows.sort(function (a, b) {
                    return compare(a[groupKey], b[groupKey]) || groupSort.direction * compare(a[key(groupSort.column)], b[key(groupSort.column)]);
                });
            }
            if (isGrouped) drawGroups(rows); else rows.forEach(drawRow);
            if (variant === 'totals') drawTotals('Totals', rows);
            if (variant === 'inline') drawRow({ productID: 0, discontinued: false });
            pageLabel.textContent = ' Page ' + state.page + ' ';
            previous.disabled = state.page <= 1;
            next.disabled = state.isLast;
        }

        function drawGroups(rows) {
            var groupKey = key(options.groupBy);
            rows.forEach(function (model, index) {
                if (index === 0 || rows[index - 1][groupKey] !== model[groupKey]) {
                    var heading = element('tr', null, { 'class': 'grid-group' });
                    heading.appendChild(element('th', options.groupBy + ': ' + (model[groupKey] === null ? '(none)' : model[groupKey]), { colspan: columns.length }));
                    body.appendChild(heading);
                }
                drawRow(model);
                var isGroupEnd = index === rows.length - 1 || rows[index + 1][groupKey] !== model[groupKey];
                if (variant === 'totalsGrouped' && isGroupEnd) {
                    drawTotals('Subtotal', rows.filter(function (row) { return row[groupKey] === model[groupKey]; }));
                }
            });
            if (variant === 'totalsGrouped') drawTotals('Total', rows);
        }

        function drawTotals(label, rows) {
            var tr = element('tr', null, { 'class': 'grid-totals' });
            columns.forEach(function (column, index) {
                if (numericColumns.indexOf(column) < 0) {
                    tr.appendChild(element('td', index === 0 ? label : ''));
                    return;
                }
                var sum = rows.reduce(function (total, row) { return total + (row[key(column)] || 0); }, 0);
                tr.appendChild(element('td', column === 'UnitPrice' ? sum.toFixed(2) : String(sum), { 'data-total': column }));
            });
            body.appendChild(tr);
        }

        function drawRow(model) {
            var tr = element('tr', null, { 'data-id': model.productID });
            if (isCheckable) {
                var check = element('td');
                check.appendChild(element('input', null, { type: 'checkbox', 'class': 'grid-check', value: model.productID }));
                tr.appendChild(check);
            }
            columns.forEach(function (column) {
                var value = model[key(column)];
                var td = element('td');
                if (!isEditable || column === 'ProductID') {
                    td.textContent = value === null || value === undefined ? '' : String(value);
                } else if (column === 'Discontinued') {
                    var box = element('input', null, { type: 'checkbox', name: column });
                    box.checked = !!value;
                    td.appendChild(box);
                } else {
                    td.appendChild(element('input', null, { type: 'text', name: column, value: value === null || value === undefined ? '' : value, size: column === 'ProductName' ? 24 : 6 }));
                }
                tr.appendChild(td);
            });
            if (variant === 'crud') tr.appendChild(crudActions(model));
            if (variant === 'inline') tr.appendChild(inlineSave(tr, model));
            if (isEditable) tr.addEventListener('input', function () { tr.setAttribute('data-edited', 'true'); });
            tr.model = model;
            body.appendChild(tr);
        }

        function crudActions(model) {
            var td = element('td');
            var back = encodeURIComponent(window.location.pathname);
            td.appendChild(element('a', 'Update', { href: '/Product/Update/' + model.productID + '?urlReferrer=' + back }));
            td.appendChild(document.createTextNode(' '));
            td.appendChild(element('a', 'Details', { href: '/Product/Details/' + model.productID + '?urlReferrer=' + back }));
            td.appendChild(document.createTextNode(' '));
            var remove = element('button', 'Delete', { type: 'button' });
            remove.addEventListener('click', function () { submitForm('/Product/Delete/' + model.productID, {}); });
            td.appendChild(remove);
            return td;
        }

        function inlineSave(tr, model) {
            var td = element('td');
            var save = element('button', model.productID ? 'Save' : 'Add', { type: 'button' });
            save.addEventListener('click', function () {
                var url = model.productID ? '/Product/ListInlineUpdate' : '/Product/ListInlineAdd';
                fetch(url, { method: 'POST', headers: { 'Content-Type': 'application/json' }, body: JSON.stringify(JSON.stringify(readRow(tr))) })
                    .then(function (response) { return response.json(); })
                    .then(function (answer) {
                        status.textContent = answer.message;
                        if (answer.success) load(state.page);
                    });
            });
            td.appendChild(save);
            return td;
        }

        // The product of an edited row: its grid values with the inputs' values over them.
        function readRow(tr) {
            var product = {};
            columns.forEach(function (column) {
                var input = tr.querySelector('[name="' + column + '"]');
                var value = input ? (input.type === 'checkbox' ? input.checked : input.value.trim()) : tr.model[key(column)];
                if (value === '') value = null;
                else if (input && column !== 'ProductName' && column !== 'QuantityPerUnit' && column !== 'Discontinued') value = Number(value);
                product[column] = value;
            });
            return product;
        }

        var grid = {
            reload: function (extra) {
                state.extra = extra || {};
                return load(1);
            },
            checkedIds: function () {
                return Array.prototype.map.call(body.querySelectorAll('.grid-check:checked'), function (box) { return box.value; }).join(';');
            },
            editedRows: function () {
                return Array.prototype.map.call(body.querySelectorAll('tr[data-edited]'), readRow);
            },
            postAndFollow: postAndFollow,
            submitForm: submitForm
        };

        load(1);
        return grid;
    };
})();
